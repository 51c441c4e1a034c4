namespace telberix
{
	using System;

	using java.io;
	using java.util;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Summary description for ClsDataBaseCheck.
	/// </summary>
	public partial class ClsDataBaseCheck
	{
		//数据库连接
		private static com.ms.wfc.data.Connection conn;
		private static String strDriver;
		private static String strUrl;
		private static String strUserPass;
		/// <summary>
		/// Resolved once, at class initialization, from the current directory at that moment.
		/// </summary>
		private static String strDirName = Environment.CurrentDirectory + "\\dbscript";
		private static bool bRun = false;


		/// <summary>
		/// Returns true if the dbscript folder or the telberix folder under
		/// GlobalParam.getCurrentDir holds any file ending in ".sql", matched case-insensitively.
		/// File.list returns null for a missing folder, which counts as no scripts.
		/// </summary>
		public static bool getbRun()
		{
			String[] subFilenames;
			int i;
			int cnt;
			bool bReturn = false;

			subFilenames = new File(strDirName).list();
			if (subFilenames == null)
			{
				return bReturn;
			}
			Vector sortVector = new Vector();
			cnt = subFilenames.Length;
			for (i = 0; i < cnt; i++)
			{
				if (!subFilenames[i].ToLower().EndsWith(".sql"))
				{
					continue;
				}
				bReturn = true;
			} //end of for (i = 0; i < cnt; i++)
			String strInstallFileDir = new java.lang.StringBuffer().append
					(GlobalParam.getCurrentDir()).append("\\telberix").ToString();
			subFilenames = new File(strInstallFileDir).list();
			if (subFilenames == null)
			{
				return bReturn;
			}
			sortVector = new Vector();
			cnt = subFilenames.Length;
			for (i = 0; i < cnt; i++)
			{
				if (!subFilenames[i].ToLower().EndsWith(".sql"))
				{
					continue;
				}
				bReturn = true;
			}
			return bReturn;
		}

		/// <summary>
		/// Opens lazily, and all callers share the one static connection.
		/// </summary>
		public static com.ms.wfc.data.Connection getConn()
		{
			if (conn == null)
			{
				openConn();
			}
			return conn;
		}

		public ClsDataBaseCheck()
		{
		}
	} //end of class ClsDataBaseCheck
} //end of namespace telberix
