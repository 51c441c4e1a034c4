using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using telberix;

namespace Tests
{
	/// <summary>
	/// The mail platform tests/run.sh starts: SMTP on 2525, POP3 on 2110, Maildirs under
	/// TELBERIX_MAILROOT. ent@corp.test is the enterprise's mailbox, office@ciq.test the office's.
	/// </summary>
	public static class Mail
	{
		public const string Ent = "ent@corp.test";
		public const string Office = "office@ciq.test";
		public static readonly string Root = Environment.GetEnvironmentVariable("TELBERIX_MAILROOT");

		public static List<string> Box(string address)
		{
			string dir = Path.Combine(Root, address);
			if (!Directory.Exists(dir))
				return new List<string>();
			return Directory.GetFiles(Path.Combine(dir, "new")).Concat(Directory.GetFiles(Path.Combine(dir, "cur"))).OrderBy(f => f).Select(File.ReadAllText).ToList();
		}

		public static void Clear(string address)
		{
			foreach (string sub in new[] { "new", "cur" })
			{
				string dir = Path.Combine(Root, address, sub);
				if (Directory.Exists(dir))
					foreach (string f in Directory.GetFiles(dir))
						File.Delete(f);
			}
		}

		/// <summary>A mail to the enterprise with the X- headers and a Base64 GB2312 body.</summary>
		public static void Deliver(string aprf, string snrf, string body, string subject = "receipt")
		{
			string text = "From: <" + Office + ">\r\nTo: <" + Ent + ">\r\nSubject: " + subject + "\r\nX-APRF: " + aprf + "\r\nX-SNRF: " + snrf + "\r\n\r\n" + new CommBASE64Encoder().encode(body) + "\r\n";
			Assert(new CommSmtp("127.0.0.1", 2525, "", "", 10, false, false).SendMail(Office, Ent, text) == 0);
		}

		public static string Receipts(params string[] declNos)
		{
			return "<RECEIPTS><SN>7</SN>" + string.Concat(declNos.Select(n => "<RECEIPT><DECL_NO>" + n + "</DECL_NO><RSP_NO>1</RSP_NO><RECEIPT_CODES>10</RECEIPT_CODES><RECEIPT_DATE>2026-12-01</RECEIPT_DATE><DECL_GET_NO>G" + n + "</DECL_GET_NO><RECEIPT_DETAILS>受理</RECEIPT_DETAILS></RECEIPT>")) + "</RECEIPTS>";
		}

		/// <summary>Saves mail settings for a module: the enterprise's mailbox on the platform.</summary>
		public static CommParam Settings(string module, string commType = "0")
		{
			var p = new CommParam { ModuleID = module, CommType = commType, SmtpServer = "127.0.0.1", SmtpPort = "2525", Pop3Server = "127.0.0.1", Pop3Port = "2110", MailAddr = Ent, MailUser = Ent, MailPass = "entpass", TimeOut = "10" };
			p.Save();
			return p;
		}

		private static void Assert(bool ok)
		{
			if (!ok) throw new InvalidOperationException("mail not delivered");
		}
	}
}
