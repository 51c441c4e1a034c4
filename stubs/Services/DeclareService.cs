// Stand-in for the two declaration web service platforms (their web references): the platform's
// work is done in-process, one platform per Url. A declaration is checked to be there and gets a
// number; its receipt is handed back in every batch until that batch's SN is confirmed.
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;

namespace telberix.webservice.WebReference
{
	public class DeclareService
	{
		private class Platform
		{
			public int nDeclNo;
			public int nSN;
			public readonly List<string> receipts = new List<string>();
			public readonly Dictionary<string, List<string>> batches = new Dictionary<string, List<string>>();
		}

		private static readonly Dictionary<string, Platform> platforms = new Dictionary<string, Platform>();

		public string Url;
		public int Timeout;

		private Platform platform()
		{
			if (string.IsNullOrEmpty(Url))
				throw new System.Net.WebException("no service address");
			Platform p;
			if (!platforms.TryGetValue(Url, out p))
				platforms[Url] = p = new Platform();
			return p;
		}

		/// <summary>
		/// A declaration (Base64 text) with the sender's sequence number; the DECLARE_RESULT
		/// answer.
		/// </summary>
		public string declare(string seqNo, string docType, string base64Content)
		{
			lock (platforms)
			{
				Platform p = platform();
				string text = "";
				try { text = Encoding.Default.GetString(Convert.FromBase64String(base64Content ?? "")); }
				catch (FormatException) { }
				if (text.Trim().Length == 0 || string.IsNullOrEmpty(seqNo))
					return Result("-101", "报文内容为空", "");
				string declNo = "D" + (++p.nDeclNo).ToString("D8");
				p.receipts.Add("<RECEIPT><DECL_NO>" + declNo + "</DECL_NO><RSP_NO>" + p.nDeclNo + "</RSP_NO><RECEIPT_CODES>10</RECEIPT_CODES><RECEIPT_DATE>" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "</RECEIPT_DATE><DECL_GET_NO>" + SecurityElement.Escape(seqNo) + "</DECL_GET_NO><RECEIPT_DETAILS>受理报检</RECEIPT_DETAILS></RECEIPT>");
				return Result("0", "受理报检", declNo);
			}
		}

		private static string Result(string code, string detail, string declNo)
		{
			return "<DECLARE_RESULT><RESULT_CODE>" + code + "</RESULT_CODE><DETAIL>" + detail + "</DETAIL><DECL_NO_RETURN>" + declNo + "</DECL_NO_RETURN><CAS_RESPONSE>" + Telnoto.Security.CommToken.ServerResponse + "</CAS_RESPONSE></DECLARE_RESULT>";
		}

		/// <summary>The receipts not yet confirmed, as a RECEIPTS batch with its SN.</summary>
		public string getReceipts()
		{
			lock (platforms)
			{
				Platform p = platform();
				string sn = (++p.nSN).ToString();
				p.batches[sn] = new List<string>(p.receipts);
				return "<RECEIPTS><SN>" + sn + "</SN>" + string.Concat(p.receipts) + "</RECEIPTS>";
			}
		}

		/// <summary>Confirms a batch: its receipts are not sent again.</summary>
		public string confirmReceipts(string sn)
		{
			lock (platforms)
			{
				Platform p = platform();
				List<string> batch;
				if (!p.batches.TryGetValue(sn, out batch))
					return "-1";
				p.receipts.RemoveAll(batch.Contains);
				p.batches.Remove(sn);
				return "0";
			}
		}
	}
}
