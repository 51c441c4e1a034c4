using System;
using System.Text;

namespace telberix
{
	/// <summary>
	/// POP3 客户端: signs on (USER/PASS or APOP, SSL when asked), lists, retrieves and deletes
	/// mails, and signs off. A failed step returns a negative code and keeps the server's reply
	/// in errDetail.
	/// </summary>
	public class CommPop3 : CommMailClient
	{
		private bool bApop;
		private string isKeyAuth;
		private static readonly Encoding latin = Encoding.GetEncoding("ISO-8859-1");

		public CommPop3(string strServer, int nPort, string strUser, string strPass, int nTimeOut, bool bApop, bool bSSL, string isKeyAuth) : base(strServer, nPort, strUser, strPass, nTimeOut, bSSL)
		{
			this.bApop = bApop;
			this.isKeyAuth = isKeyAuth;
		}

		/// <summary>
		/// 0 when signed on; -1 when the server cannot be reached, -2 when it refuses the
		/// account.
		/// </summary>
		public virtual int MailSignOn()
		{
			string strGreeting;
			try
			{
				strGreeting = Connect(latin);
			}
			catch (Exception e)
			{
				errDetail = e.Message;
				return -1;
			}
			if (strGreeting == null || !strGreeting.StartsWith("+OK"))
			{
				errDetail = strGreeting;
				return -1;
			}
			if (bApop)
			{
				int nStart = strGreeting.IndexOf('<');
				int nEnd = strGreeting.IndexOf('>', Math.Max(nStart, 0));
				if (nStart < 0 || nEnd < 0)
				{
					errDetail = "服务器不支持APOP认证：" + strGreeting;
					return -2;
				}
				string strDigest = telberix.net.EncryOrgCode.GetMd5Str(strGreeting.Substring(nStart, nEnd - nStart + 1) + strPass).ToLower();
				return Command("APOP " + strUser + " " + strDigest) == null ? -2 : 0;
			}
			if (Command("USER " + strUser) == null || Command("PASS " + strPass) == null)
				return -2;
			return 0;
		}

		/// <summary>
		/// Sends QUIT and closes the connection; 0, or -1 when QUIT was refused.
		/// </summary>
		public virtual int MailSignOff()
		{
			if (client == null)
				return 0;
			int nRet = 0;
			if (client.Connected && Command("QUIT") == null)
				nRet = -1;
			client.Close();
			client = null;
			return nRet;
		}

		/// <summary>
		/// Puts the number of every mail in the mailbox into vecList; 0, or -3.
		/// </summary>
		public virtual int MailList(java.util.Vector vecList)
		{
			if (Command("LIST") == null)
				return -3;
			foreach (string strLine in ReadMultiLine().Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
				vecList.addElement(strLine.Split(' ')[0]);
			return 0;
		}

		/// <summary>
		/// The whole mail, or null (and errDetail) when it cannot be retrieved.
		/// </summary>
		public virtual string MailRetrieve(string strNo)
		{
			if (Command("RETR " + strNo) == null)
				return null;
			return ReadMultiLine();
		}

		public virtual int MailDelete(string strNo)
		{
			return Command("DELE " + strNo) == null ? -4 : 0;
		}

		private string Command(string strCommand)
		{
			try
			{
				Write(strCommand, latin);
				string strReply = reader.ReadLine();
				if (strReply != null && strReply.StartsWith("+OK"))
					return strReply;
				errDetail = strReply;
			}
			catch (Exception e)
			{
				errDetail = e.Message;
			}
			return null;
		}

		private string ReadMultiLine()
		{
			StringBuilder sb = new StringBuilder();
			string strLine;
			while ((strLine = reader.ReadLine()) != null && !strLine.Equals("."))
				sb.Append(strLine.StartsWith("..") ? strLine.Substring(1) : strLine).Append("\r\n");
			return sb.ToString();
		}
	}
}
