using System.Reflection;

namespace telberix
{
	/// <summary>
	/// 通信参数: one module's row of Comm_Param. Each field is the column of its name; a value
	/// that is not set is "".
	/// </summary>
	public class CommParam
	{
		public string ModuleID = "";
		public string CommType = "";
		public string Platform = "";
		public string SmtpServer = "";
		public string SmtpPort = "";
		public string IsEsmtp = "";
		public string SmtpSSL = "";
		public string Pop3Server = "";
		public string Pop3Port = "";
		public string IsApop = "";
		public string Pop3SSL = "";
		public string MailAddr = "";
		public string MailUser = "";
		public string MailPass = "";
		public string TimeOut = "";
		public string HangUp = "";
		public string AutoComm = "";
		public string SendUrl = "";
		public string ReceiveUrl = "";
		public string UseAccount = "";
		public string AccountName = "";
		public string AccountPass = "";
		public string KeyAuth = "";
		public string IsSign = "";

		private static FieldInfo[] columns = typeof(CommParam).GetFields();

		/// <summary>
		/// The saved settings of a module, or null when it has none.
		/// </summary>
		public static CommParam Load(string strModuleID)
		{
			com.ms.wfc.data.Command stmt = new com.ms.wfc.data.Command();
			stmt.setActiveConnection(ClsDataBaseCheck.getConn());
			stmt.setCommandText("SELECT * FROM Comm_Param WHERE ModuleID = ?");
			com.ms.wfc.data.Recordset rtst = stmt.execute(new object[] { strModuleID });
			CommParam param = null;
			if (!rtst.getEOF())
			{
				param = new CommParam();
				foreach (FieldInfo column in columns)
					column.SetValue(param, GlobalFunc.getCorrectValue(rtst.getField(column.Name).getString()));
			}
			rtst.close();
			return param;
		}

		/// <summary>
		/// The settings of the module the dialog names, when they are complete for the mail
		/// platform or (bWebService) for a web service platform; otherwise null, and the
		/// dialog's error tab says what is missing.
		/// </summary>
		public static CommParam LoadFor(DlgCommInfo DispForm, bool bWebService)
		{
			CommParam param = Load(DispForm != null ? DispForm.getName() : "");
			bool bComplete = param != null && (bWebService
				? !param.SendUrl.Equals("") && !param.ReceiveUrl.Equals("")
				: !param.SmtpServer.Equals("") && !param.Pop3Server.Equals("") && !param.MailAddr.Equals(""));
			if (!bComplete && DispForm != null)
				DispForm.showError(-1, bWebService ? "没有设置Webservice申报和回执地址，请在通信设置中设置" : "没有设置SMTP/POP3通信参数，请在通信设置中设置邮箱服务器和帐号", "读取通信参数");
			return bComplete ? param : null;
		}

		/// <summary>
		/// Replaces the module's row with these settings.
		/// </summary>
		public virtual void Save()
		{
			string strNames = "";
			string strMarks = "";
			object[] values = new object[columns.Length];
			for (int i = 0; i < columns.Length; i++)
			{
				strNames = strNames + (i > 0 ? "," : "") + columns[i].Name;
				strMarks = strMarks + (i > 0 ? "," : "") + "?";
				values[i] = columns[i].GetValue(this);
			}
			com.ms.wfc.data.Command stmt = new com.ms.wfc.data.Command();
			stmt.setActiveConnection(ClsDataBaseCheck.getConn());
			stmt.setCommandText("INSERT OR REPLACE INTO Comm_Param (" + strNames + ") VALUES (" + strMarks + ")");
			stmt.executeUpdate(values);
		}

		/// <summary>
		/// A number setting, or nDefault when it is not a number.
		/// </summary>
		public static int toInt(string strValue, int nDefault)
		{
			int nValue;
			return int.TryParse(strValue, out nValue) ? nValue : nDefault;
		}
	}
}
