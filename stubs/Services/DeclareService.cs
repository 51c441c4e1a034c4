// Stand-in for the web reference of the two declaration web service platforms (comm types 1
// and 2): each call is handed over HTTP to the platform at Url, as a real web reference does:
// POST Url/<method>, the short arguments in the query and the declaration as the body. The
// platforms' work is done by the stand-in server (stubs/StandInServer); the answer is its text.
// A server that can't be reached throws a WebException.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace telberix.webservice.WebReference
{
	public class DeclareService
	{
		public string Url;
		public int Timeout = 100000;

		/// <summary>
		/// A declaration (Base64 text) with the sender's sequence number; the DECLARE_RESULT
		/// answer.
		/// </summary>
		public string declare(string seqNo, string docType, string base64Content)
		{
			return call("declare?seqNo=" + Uri.EscapeDataString(seqNo ?? "") + "&docType=" + Uri.EscapeDataString(docType ?? ""), base64Content ?? "");
		}

		/// <summary>The receipts not yet confirmed, as a RECEIPTS batch with its SN.</summary>
		public string getReceipts()
		{
			return call("getReceipts", "");
		}

		/// <summary>Confirms a batch: its receipts are not sent again.</summary>
		public string confirmReceipts(string sn)
		{
			return call("confirmReceipts?sn=" + Uri.EscapeDataString(sn ?? ""), "");
		}

		private string call(string method, string body)
		{
			if (string.IsNullOrEmpty(Url))
				throw new WebException("no service address");
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url.TrimEnd('/') + "/" + method);
			request.Method = "POST";
			request.Timeout = Timeout;
			byte[] data = Encoding.ASCII.GetBytes(body);
			using (Stream stream = request.GetRequestStream())
				stream.Write(data, 0, data.Length);
			using (WebResponse response = request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding("GB2312")))
				return reader.ReadToEnd();
		}
	}
}
