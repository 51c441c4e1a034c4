using System.Text;

namespace telberix
{
	/// <summary>
	/// 邮件头处理: the X- headers that a declaration or receipt mail carries.
	/// </summary>
	public class CommEDIHeader
	{
		public static readonly string[] Names = { "X-APRF", "X-SNRF", "X-SenderUID", "X-Sender", "X-Receiver" };

		public CommEDIHeader()
		{
		}

		/// <summary>
		/// The value of a header in the head of a mail, "" when it has none.
		/// </summary>
		public virtual string getHeader(string strMail, string strName)
		{
			foreach (string strLine in getHead(strMail).Split('\n'))
			{
				int nPos = strLine.IndexOf(':');
				if (nPos > 0 && strLine.Substring(0, nPos).Trim().ToLower().Equals(strName.ToLower()))
					return strLine.Substring(nPos + 1).Trim();
			}
			return "";
		}

		public virtual string getHead(string strMail)
		{
			int nPos = strMail.IndexOf("\r\n\r\n");
			return nPos < 0 ? strMail : strMail.Substring(0, nPos);
		}

		public virtual string getBody(string strMail)
		{
			int nPos = strMail.IndexOf("\r\n\r\n");
			return nPos < 0 ? "" : strMail.Substring(nPos + 4);
		}
	}

	/// <summary>
	/// BASE64 of GB2312 text, as the mail bodies carry it.
	/// </summary>
	public class CommBASE64Encoder
	{
		public CommBASE64Encoder()
		{
		}

		/// <summary>
		/// Base64 in lines of 76 characters.
		/// </summary>
		public virtual string encode(string strText)
		{
			return System.Convert.ToBase64String(Encoding.GetEncoding("GB2312").GetBytes(strText), System.Base64FormattingOptions.InsertLineBreaks);
		}
	}

	public class CommBASE64Decoder
	{
		public CommBASE64Decoder()
		{
		}

		public virtual string decode(string strBase64)
		{
			return Encoding.GetEncoding("GB2312").GetString(System.Convert.FromBase64String(strBase64.Replace("\r", "").Replace("\n", "").Trim()));
		}
	}
}
