namespace telberix.checkcommon
{
	/// <summary>
	/// RC4 stream cipher, applied in place.
	/// </summary>
	public class Encryption
	{
		public Encryption()
		{
		}

		/// <summary>
		/// Encrypts (or decrypts) the first nLen bytes of pszText in place with pKey.
		/// </summary>
		public virtual void RC4(sbyte[] pszText, int nLen, sbyte[] pKey)
		{
			int[] s = new int[256];
			for (int i = 0; i < 256; i++)
				s[i] = i;
			for (int i = 0, j = 0; i < 256; i++)
			{
				j = (j + s[i] + (byte)pKey[i % pKey.Length]) & 0xFF;
				int t = s[i]; s[i] = s[j]; s[j] = t;
			}
			for (int n = 0, i = 0, j = 0; n < nLen; n++)
			{
				i = (i + 1) & 0xFF;
				j = (j + s[i]) & 0xFF;
				int t = s[i]; s[i] = s[j]; s[j] = t;
				pszText[n] = (sbyte)((byte)pszText[n] ^ s[(s[i] + s[j]) & 0xFF]);
			}
		}
	}

	public class CommBASE64Encoder
	{
		public CommBASE64Encoder()
		{
		}

		public virtual string encodeBuffer(sbyte[] aBuffer)
		{
			return System.Convert.ToBase64String((byte[])(System.Array)aBuffer);
		}
	}
}
