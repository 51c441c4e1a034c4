namespace telberix
{
	using System;

	using java.io;
	using java.util;
	using System.Runtime.CompilerServices;
	using System.Text;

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
				subFilenames = new String[0];
			}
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

		/// <summary>
		/// Opens the database file named in Param.ini ([DataBase] DBFile) when it is not open
		/// yet, then runs the pending scripts of the dbscript folder.
		/// </summary>
		public static void openConn()
		{
			if (conn == null)
			{
				strUrl = getDBFile();
				com.ms.wfc.data.Connection newConn = new com.ms.wfc.data.Connection();
				newConn.setConnectionString("Data Source=" + strUrl);
				newConn.open();
				conn = newConn;
			}
			UpgradeDB();
		}

		/// <summary>
		/// The database file named in Param.ini ([DataBase] DBFile), under the current directory.
		/// </summary>
		public static String getDBFile()
		{
			String strDBFile = GlobalFunc.getPrivateProfilestring("DataBase", "DBFile", GlobalParam.strParamFile);
			return System.IO.Path.Combine(GlobalParam.getCurrentDir(), strDBFile.Replace('\\', System.IO.Path.DirectorySeparatorChar));
		}

		/// <summary>
		/// Runs a script statement by statement; statements end with ';' and "--" starts a
		/// comment line.
		/// </summary>
		public static void ExeSQLFile(String strPath)
		{
			StringBuilder strScript = new StringBuilder();
			foreach (String strLine in System.IO.File.ReadAllLines(strPath))
			{
				if (!strLine.Trim().StartsWith("--"))
					strScript.Append(strLine).Append("\n");
			}
			com.ms.wfc.data.Command cmd = new com.ms.wfc.data.Command();
			cmd.setActiveConnection(conn);
			foreach (String strSql in strScript.ToString().Split(';'))
			{
				if (strSql.Trim().Equals(""))
					continue;
				cmd.setCommandText(strSql);
				cmd.executeUpdate();
			}
		}

		public ClsDataBaseCheck()
		{
		}
	} //end of class ClsDataBaseCheck
} //end of namespace telberix
