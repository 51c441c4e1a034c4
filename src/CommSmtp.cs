using System;
using System.IO;
using System.Text;

namespace telberix
{
	/// <summary>
	/// SMTP 客户端: sends one mail, with ESMTP authentication (AUTH LOGIN) and SSL when asked. A
	/// failure returns a negative code and keeps the server's reply in errDetail.
	/// </summary>
	public class CommSmtp : CommMailClient
	{
		private bool bEsmtp;

		public CommSmtp(string strServer, int nPort, string strUser, string strPass, int nTimeOut, bool bEsmtp, bool bSSL) : base(strServer, nPort, strUser, strPass, nTimeOut, bSSL)
		{
			this.bEsmtp = bEsmtp;
		}

		/// <summary>
		/// 0 when the server took the mail; -1 no connection, -2 authentication refused, -3 the
		/// mail refused.
		/// </summary>
		public virtual int SendMail(string strFrom, string strTo, string strMail)
		{
			try
			{
				string strGreeting = Connect(Encoding.ASCII);
				if (strGreeting == null || !strGreeting.StartsWith("220") || Command((bEsmtp ? "EHLO " : "HELO ") + System.Net.Dns.GetHostName()) != 250)
					return -1;
				if (bEsmtp && (Command("AUTH LOGIN") != 334 || Command(ToBase64(strUser)) != 334 || Command(ToBase64(strPass)) != 235))
					return -2;
				if (Command("MAIL FROM:<" + strFrom + ">") != 250 || Command("RCPT TO:<" + strTo + ">") / 10 != 25 || Command("DATA") != 354)
					return -3;
				StringBuilder sb = new StringBuilder();
				foreach (string strLine in strMail.Replace("\r\n", "\n").Split('\n'))
					sb.Append(strLine.StartsWith(".") ? "." + strLine : strLine).Append("\r\n");
				if (Command(sb.Append(".").ToString()) != 250)
					return -3;
				Command("QUIT");
				return 0;
			}
			catch (Exception e)
			{
				errDetail = e.Message;
				return -1;
			}
			finally
			{
				if (client != null)
					client.Close();
				client = null;
			}
		}

		private static string ToBase64(string strText)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(strText));
		}

		private int Command(string strCommand)
		{
			Write(strCommand, Encoding.ASCII);
			return Reply();
		}

		/// <summary>
		/// The code of the server's (multi-line) reply; a code of 400 or more keeps the reply in
		/// errDetail.
		/// </summary>
		private int Reply()
		{
			string strLine;
			string strReply = "";
			do
			{
				strLine = reader.ReadLine();
				if (strLine == null)
					throw new IOException("SMTP服务器断开连接：" + strReply);
				strReply = strReply + strLine + "\r\n";
			} while (strLine.Length > 3 && strLine[3] == '-');
			int nCode = CommParam.toInt(strLine.Substring(0, Math.Min(3, strLine.Length)), 0);
			if (nCode >= 400 || nCode == 0)
				errDetail = strReply.Trim();
			return nCode;
		}
	}
}
