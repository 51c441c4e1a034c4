using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using com.ms.wfc.data;

namespace telberix
{
	#region BakDeclBill

	public class BakDeclBill
	{
		private Command stmt;
		private Recordset rtst;

		#region Constructors
		public BakDeclBill()
		{
			stmt = null;
			rtst = null;
			stmt = new Command();
			stmt.setActiveConnection(ClsDataBaseCheck.getConn());
		}
		#endregion

		private string GetBillSaveName(string strInvNo, string strBillType)
		{
			string strDate = DateTime.Now.ToString("yyyy-MM-dd");
			string strType = GetBussinesType(strBillType);
			// Hours, minutes, then five digits of fractional seconds: 14:05 and 0.12345 s gives
			// "140512345".
			string strTime = DateTime.Now.ToString("HHmmfffff");
			// Strips the characters Windows forbids in file names, so "A/B:1" becomes "AB1".
			strInvNo = strInvNo.Replace("/", "");
			strInvNo = strInvNo.Replace("\\", "");
			strInvNo = strInvNo.Replace("*", "");
			strInvNo = strInvNo.Replace("?", "");
			strInvNo = strInvNo.Replace(":", "");
			strInvNo = strInvNo.Replace("\"", "");
			strInvNo = strInvNo.Replace("<", "");
			strInvNo = strInvNo.Replace(">", "");
			strInvNo = strInvNo.Replace("|", "");
			return strDate + "-" + strType + "-" + strInvNo + "-" + strTime;
		}

		private string GetBussinesType(string strType)
		{
			string strResult = "";
			// Any other type yields an empty letter, leaving "--" between the date and the
			// invoice.
			if (strType == "CHECK_OUT")
				strResult = "O";
			else if (strType == "CHECK_IN")
				strResult = "I";
			else if (strType == "CHECK_PACK")
				strResult = "P";
			return strResult;
		}
	}
	#endregion

	#region ClsCommInfo

	public class ClsCommInfo
	{
		public int nStatusFlag;
		public string strBusinessID;
		public string strSendContent;
		public string strSubject;
		public string strSendTime;
		public string strX_Sender;
		public string strX_Receiver;
		public string strX_SenderUID;
		public string strX_SNRF;
		public string strX_APRF;
		public string strX_SVRF;
		public string strX_SNRFR;
		public string strX_SUBAPRF;
		public string strX_RecvTime;
		public string strUser_log_id;
		public string strX_Mailer;
		public string strX_MessageID;
		public string strWoodPackXml;
		public Command stmt;
		public Recordset rtst;

		#region Constructors
		public ClsCommInfo()
		{
			nStatusFlag = 0;
			strBusinessID = "";
			strSendContent = "";
			strSubject = "";
			strSendTime = "";
			strX_Sender = "";
			strX_Receiver = "";
			strX_SenderUID = "";
			strX_SNRF = "";
			strX_APRF = "";
			strX_SVRF = "";
			strX_SNRFR = "";
			strX_SUBAPRF = "";
			strX_RecvTime = "";
			strUser_log_id = "";
			strX_Mailer = "";
			strX_MessageID = "";
			strWoodPackXml = "";
			stmt = null;
			rtst = null;
			stmt = new Command();
			stmt.setActiveConnection(ClsDataBaseCheck.getConn());
		}
		#endregion
	}
	#endregion

	#region ClsDataBaseCheck

	public partial class ClsDataBaseCheck
	{
		private static Connection conn;
		private static string strDriver;
		private static string strUrl;
		private static string strUserPass;
		private static string strDirName;

		#region Constructors
		public ClsDataBaseCheck()
		{
		}
		#endregion

		public static Connection getConn()
		{
			if (conn == null)
				openConn();
			return conn;
		}

		private static void UpgradeDB()
		{
			if (strDirName == null || !Directory.Exists(strDirName))
				return;

			List<string> sqlFiles = new List<string>();
			foreach (string entry in Directory.GetFileSystemEntries(strDirName))
			{
				string name = Path.GetFileName(entry).ToLower();
				if (name.EndsWith(".sql"))
					sqlFiles.Add(name);
			}
			// Scripts run in ascending order of their lower-cased names, so a script name must
			// sort after every script it depends on.
			sqlFiles.Sort();

			DlgWait dlgWait = new DlgWait();
			int count = sqlFiles.Count;
			// The wait dialog and notice appear only when at least one script is pending.
			if (count > 0)
			{
				dlgWait.Show();
				MessageBox.Show((IWin32Window)null, "iDecl电子申报系统将要更新数据库，在更新期间可能会引起iDecl长时间没有响应，\r\n 请不要关闭计算机，稍等几分钟即可完成更新工作！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			foreach (string name in sqlFiles)
			{
				string path = strDirName + "\\" + name;
				// Each script is deleted after it runs so it is not run again on the next upgrade.
				// A failed delete is ignored so the remaining scripts still run, but that script
				// will run again next time.
				ExeSQLFile(path);
				try
				{
					File.Delete(path);
				}
				catch (IOException)
				{
				}
				catch (UnauthorizedAccessException)
				{
				}
			}
			if (count > 0)
				dlgWait.Close();
		}
	}
	#endregion

	#region ClsFuncCheck

	public class ClsFuncCheck
	{
		#region Constructors
		public ClsFuncCheck()
		{
		}
		#endregion

		public static bool getCanClose()
		{
			java.util.Vector moduleList = GlobalParam.getModuleList();
			int count = moduleList.size();
			for (int i = 0; i < count; i++)
			{
				ModuleInfoStruct module = (ModuleInfoStruct)moduleList.elementAt(i);
				// Closing is refused while any of these modules has its frame started.
				if (module.ModuleID == "module10" || module.ModuleID == "module11" || module.ModuleID == "module12")
				{
					if (module.FrameStartup)
						return false;
				}
			}
			return true;
		}

		public static bool GetIsMaySaveBill(string strInvNo, string strRegNo)
		{
			int nCount = 0;
			int nLimit = GlobalParam.GetLimitBillCount();
			// Counts distinct invoices saved under this reg_no this month, leaving out the current
			// invoice so that re-saving an existing bill does not count against itself. With a
			// limit of 5, five other invoices still allow the save and six refuse it.
			string strSql = "select count(*) from(SELECT count(*) from Comm_SendBillList where reg_no='" + GlobalFunc.getSqlString(strRegNo) + "' and Apl_Date='" + DateTime.Now.ToString("yyyy-MM") + "'and inv_no<>'" + GlobalFunc.getSqlString(strInvNo) + "'  group by inv_no)";
			Command cmd = new Command();
			cmd.setActiveConnection(ClsDataBaseCheck.getConn());
			cmd.setCommandText(strSql);
			Recordset rs = cmd.execute();
			if (rs.getEOF())
			{
				rs.close();
				return true;
			}
			string strValue = GlobalFunc.getCorrectValue(rs.getField(0).getString());
			if (strValue != "")
				nCount = Convert.ToInt32(strValue);
			rs.close();
			if (nCount > nLimit)
				return false;
			return true;
		}

		public static bool GetIsMaySaveBill(string strRegNo)
		{
			// Returns true only when the flag is on and reg_no is not yet listed in
			// Comm_SendRegNo.
			if (!GlobalParam.GetLimitRegNo())
				return false;

			string strSql = "select reg_no from Comm_SendRegNo WHERE reg_no='" + GlobalFunc.getSqlString(strRegNo) + "'";
			Command cmd = new Command();
			cmd.setActiveConnection(ClsDataBaseCheck.getConn());
			cmd.setCommandText(strSql);
			Recordset rs = cmd.execute();
			if (rs.getEOF())
			{
				rs.close();
				return true;
			}
			rs.close();
			return false;
		}
	}
	#endregion
}
