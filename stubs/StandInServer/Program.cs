// Stand-in server for the platforms that can't be had, on a loopback port:
// - the wood-package platform: POST /pack/send and /pack/fillup take Base64 of GB2312 XML and
//   answer the same way with <result><code>0</code><message>..</message></result>; XML that does
//   not parse (or a fill-up without decl_get_no) is refused with code -1. What it took is kept.
// - the PDex platform: /pdex/sendMessage (PUT) keeps the body for a known user (UserName and the
//   upper-case MD5 of the password in the query), /pdex/receiveMessage (GET) answers with the
//   oldest message waiting for that user in Result/Content and its SN in Result/Header/SN,
//   /pdex/confirmMessage (POST, header SN) removes it. Every answer is a Result/Header document,
//   ResultCode 0000 for success.
// - the two declaration web service platforms, one per service pair: /DeclService with
//   /RspService (comm type 1) and /JABDeclService with /JABRspService (comm type 2), called as
//   POST <service>/<method> by their web reference stand-in (stubs/Services/DeclareService.cs).
//   declare?seqNo=&docType= takes a Base64 declaration as the body: empty content is refused
//   with -101, else it gets a number unique for the server's run, answered in DECLARE_RESULT, and
//   its receipt waits. getReceipts hands back every waiting receipt in a RECEIPTS batch with its
//   SN, again in each batch until confirmReceipts?sn= confirms that batch. An unknown service or
//   method is answered 404.
// usage: mono StandInServer.exe <port> [user=password ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;

namespace StandInServer
{
	public static class Platform
	{
		public static readonly List<KeyValuePair<string, string>> Accepted = new List<KeyValuePair<string, string>>();
		public static readonly Dictionary<string, string> Users = new Dictionary<string, string>();
		private static readonly List<string[]> waiting = new List<string[]>();
		private static int nSN;
		private static int nDeclNo;
		private static int nBatch;

		private class DeclPlatform
		{
			public readonly List<string> receipts = new List<string>();
			public readonly Dictionary<string, List<string>> batches = new Dictionary<string, List<string>>();
		}

		private static readonly Dictionary<string, DeclPlatform> declPlatforms = DeclServices();
		private static readonly Encoding gb = Encoding.GetEncoding("GB2312");

		public static HttpListener Start(int port)
		{
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			listener.BeginGetContext(Serve, listener);
			return listener;
		}

		public static void Main(string[] args)
		{
			foreach (string user in args)
				if (user.Contains("="))
					Users[user.Substring(0, user.IndexOf('='))] = user.Substring(user.IndexOf('=') + 1);
			Start(int.Parse(args[0]));
			Console.WriteLine("stand-in server on 127.0.0.1:" + args[0]);
			System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
		}

		private static void Serve(IAsyncResult ar)
		{
			var listener = (HttpListener)ar.AsyncState;
			HttpListenerContext ctx;
			try { ctx = listener.EndGetContext(ar); }
			catch (Exception) { return; }
			listener.BeginGetContext(Serve, listener);
			string body = new StreamReader(ctx.Request.InputStream, gb).ReadToEnd();
			string path = ctx.Request.Url.AbsolutePath;
			string answer;
			lock (Accepted)
				answer = path.StartsWith("/pack/") ? Convert.ToBase64String(gb.GetBytes(Pack(path, body))) : path.StartsWith("/pdex/") ? PDex(path, ctx.Request, body) : Declare(path, ctx.Request, body);
			if (answer == null)
				ctx.Response.StatusCode = 404;
			answer = answer ?? "";
			byte[] data = gb.GetBytes(answer);
			ctx.Response.ContentType = "text/xml; charset=gb2312";
			ctx.Response.OutputStream.Write(data, 0, data.Length);
			ctx.Response.Close();
		}

		private static string Pack(string path, string body)
		{
			string xml;
			var doc = new XmlDocument { XmlResolver = null };
			try
			{
				xml = gb.GetString(Convert.FromBase64String(body.Trim()));
				doc.LoadXml(xml);
			}
			catch (Exception)
			{
				return "<result><code>-1</code><message>报文格式错误</message></result>";
			}
			if (path == "/pack/fillup" && string.IsNullOrEmpty(doc.SelectSingleNode("//decl_get_no")?.InnerText))
				return "<result><code>-1</code><message>缺少报检号</message></result>";
			Accepted.Add(new KeyValuePair<string, string>(path, xml));
			return "<result><code>0</code><message>接收成功</message></result>";
		}

		private static string PDex(string path, HttpListenerRequest req, string body)
		{
			string user = req.QueryString["UserName"] ?? "";
			string pass;
			if (!Users.TryGetValue(user, out pass) || Md5(pass) != req.QueryString["Password"])
				return Result("1001", "用户名或密码错误", "", "");
			if (path == "/pdex/sendMessage" && req.HttpMethod == "PUT")
			{
				waiting.Add(new[] { (++nSN).ToString(), user, body });
				return Result("0000", "报文已接收", "", "");
			}
			string[] msg = waiting.Find(m => m[1] == user);
			if (path == "/pdex/receiveMessage" && req.HttpMethod == "GET")
				return msg == null ? Result("0002", "没有待接收的报文", "", "") : Result("0000", "", msg[0], msg[2]);
			if (path == "/pdex/confirmMessage" && req.HttpMethod == "POST")
				return waiting.RemoveAll(m => m[1] == user && m[0] == req.Headers["SN"]) > 0 ? Result("0000", "已确认", "", "") : Result("0003", "没有该报文", "", "");
			return Result("0004", "不支持的请求", "", "");
		}

		private static Dictionary<string, DeclPlatform> DeclServices()
		{
			DeclPlatform first = new DeclPlatform(), second = new DeclPlatform();
			return new Dictionary<string, DeclPlatform> { { "/DeclService", first }, { "/RspService", first }, { "/JABDeclService", second }, { "/JABRspService", second } };
		}

		private static string Declare(string path, HttpListenerRequest req, string body)
		{
			int nSlash = path.LastIndexOf('/');
			DeclPlatform p;
			if (nSlash < 0 || !declPlatforms.TryGetValue(path.Substring(0, nSlash), out p))
				return null;
			switch (path.Substring(nSlash + 1))
			{
				case "declare":
					string text = "";
					try { text = gb.GetString(Convert.FromBase64String(body.Trim())); }
					catch (FormatException) { }
					string seqNo = req.QueryString["seqNo"];
					if (text.Trim().Length == 0 || string.IsNullOrEmpty(seqNo))
						return DeclareResult("-101", "报文内容为空", "");
					string declNo = "D" + (++nDeclNo).ToString("D8");
					p.receipts.Add("<RECEIPT><DECL_NO>" + declNo + "</DECL_NO><RSP_NO>" + nDeclNo + "</RSP_NO><RECEIPT_CODES>10</RECEIPT_CODES><RECEIPT_DATE>" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "</RECEIPT_DATE><DECL_GET_NO>" + SecurityElement.Escape(seqNo) + "</DECL_GET_NO><RECEIPT_DETAILS>受理报检</RECEIPT_DETAILS></RECEIPT>");
					return DeclareResult("0", "受理报检", declNo);
				case "getReceipts":
					string sn = (++nBatch).ToString();
					p.batches[sn] = new List<string>(p.receipts);
					return "<RECEIPTS><SN>" + sn + "</SN>" + string.Concat(p.receipts) + "</RECEIPTS>";
				case "confirmReceipts":
					List<string> batch;
					string confirmed = req.QueryString["sn"] ?? "";
					if (!p.batches.TryGetValue(confirmed, out batch))
						return "-1";
					p.receipts.RemoveAll(batch.Contains);
					p.batches.Remove(confirmed);
					return "0";
			}
			return null;
		}

		/// <summary>The CAS response is the one the signing library's stand-in accepts.</summary>
		private static string DeclareResult(string code, string detail, string declNo)
		{
			return "<DECLARE_RESULT><RESULT_CODE>" + code + "</RESULT_CODE><DETAIL>" + detail + "</DETAIL><DECL_NO_RETURN>" + declNo + "</DECL_NO_RETURN><CAS_RESPONSE>CAS-OK</CAS_RESPONSE></DECLARE_RESULT>";
		}

		private static string Result(string code, string detail, string sn, string content)
		{
			return "<Result><Header><Receipt_Type>1</Receipt_Type><ResultCode>" + code + "</ResultCode><Result_Detail>" + detail + "</Result_Detail><SN>" + sn + "</SN></Header><Content>" + SecurityElement.Escape(content) + "</Content></Result>";
		}

		private static string Md5(string text)
		{
			return BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(gb.GetBytes(text))).Replace("-", "");
		}
	}
}
