namespace telberix.net
{
	public class EncryOrgCode
	{
		/// <summary>
		/// The MD5 of the text's GB2312 bytes, as upper-case hex.
		/// </summary>
		public static string GetMd5Str(string strText)
		{
			byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.GetEncoding("GB2312").GetBytes(strText));
			return System.BitConverter.ToString(hash).Replace("-", "");
		}
	}
}
