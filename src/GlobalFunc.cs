namespace telberix
{
	/// <summary>
	/// 公共函数: SQL text, null values, switches and ini settings.
	/// </summary>
	public class GlobalFunc
	{
		/// <summary>
		/// Doubles every single quote so the text can stand inside '...'; null gives "".
		/// </summary>
		public static string getSqlString(string strValue)
		{
			if (strValue == null)
				return "";
			return strValue.Replace("'", "''");
		}

		public static string getCorrectValue(string strValue)
		{
			if (strValue == null)
				return "";
			return strValue;
		}

		/// <summary>
		/// A switch of telberix\Switch.ini under the current directory: "1" or "true" is on, "0" or "false" off, anything
		/// else (or no entry) gives bDefault.
		/// </summary>
		public static bool getSwitchState(string strSection, string strKey, bool bDefault)
		{
			string strValue = getPrivateProfilestring(strSection, strKey, GlobalParam.getCurrentDir() + "\\telberix\\Switch.ini").Trim().ToLower();
			if (strValue.Equals("1") || strValue.Equals("true"))
				return true;
			if (strValue.Equals("0") || strValue.Equals("false"))
				return false;
			return bDefault;
		}

		public static string getPrivateProfilestring(string strSection, string strKey, string strFile)
		{
			java.lang.StringBuffer strBuffer = new java.lang.StringBuffer(255);
			com.ms.win32.Kernel32.GetPrivateProfileString(strSection, strKey, "", strBuffer, 255, strFile);
			return strBuffer.ToString();
		}
	}
}
