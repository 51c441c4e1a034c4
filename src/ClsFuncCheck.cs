/*
 * Holds static checks used before editing, sending or saving declarations. One check walks the
 * module list for open frames. The others count rows in the local database and compare them with
 * limits from GlobalParam. The query methods overwrite the shared static stmt and rtst on each
 * call.
 */
namespace telberix
{
	using System;

	using System.Windows.Forms;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Summary description for ClsFuncCheck.
	/// </summary>
	public class ClsFuncCheck
	{
		/// <summary>
		/// These values match the cases of ExistsUnsentMergedApply: 0 queries Ciq_In_Apl and 1
		/// queries Ciq_Out_Apl.
		/// </summary>
		public static int DeclExport = 0;

		public static int DeclImport = 1;

		/// <summary>
		/// Reassigned by each query method, so it keeps only the last query's command.
		/// </summary>
		private static com.ms.wfc.data.Command stmt;

		private static com.ms.wfc.data.Recordset rtst;

		/// <summary>
		/// 判断是否可以关闭修改
		/// </summary>
		public static bool getCanClose()
		{
			java.util.Vector mod = GlobalParam.getModuleList();

			int cnt = mod.size();

			// Returns false as soon as any one of the five listed modules has FrameStartup set. An
			// empty module list returns true.
			for (int i = 0; i < cnt; i++)
			{
				ModuleInfoStruct moduleInfo = (ModuleInfoStruct)(mod.elementAt(i));

				if ((moduleInfo.ModuleID.Equals("module10"))
					|| (moduleInfo.ModuleID.Equals("module11"))
					|| (moduleInfo.ModuleID.Equals("module12"))
					|| (moduleInfo.ModuleID.Equals("module40"))
					|| (moduleInfo.ModuleID.Equals("module41"))
					)
				{
					if (moduleInfo.FrameStartup)
					{
						return false;
					}
				}

			}
			return true;
		}

		/// <summary>
		/// 最近是否报检有报检未发送数据
		/// </summary>
		/// <param name="strRegNo">企业编号</param>
		public static int ExistsUnsentMergedApply(String strRegNo, int declSort)
		{
			String strQuery = "";
			switch (declSort)
			{
				// Counts unsent rows, those with SendFlag below 2, whose CollType is 'container'
				// or 'plague'.
				case 0:
					strQuery = "select count(*) from " +
						"Ciq_In_Apl where reg_no = '" + GlobalFunc.getSqlString
						(strRegNo) + "' and SendFlag<2 and (CollType='container' or CollType='plague')";
					break;
				// Counts only 'container' rows; 'plague' is not part of this case.
				case 1:
					strQuery = "select count(*) from " +
						"Ciq_Out_Apl where reg_no = '" + GlobalFunc.getSqlString
						(strRegNo) + "' and SendFlag<2 and (CollType='container')";
					break;
			}
			// openConn runs UpgradeDB on every call, not only when it opens the connection.
			ClsDataBaseCheck.openConn();

			stmt = new com.ms.wfc.data.Command();

			stmt.setActiveConnection(ClsDataBaseCheck.getConn());

			stmt.setCommandText(strQuery);
			rtst = stmt.execute();
			int iCount = 0;

			// A count(*) query normally yields one row; the EOF branch treats a missing row as a
			// count of 0.
			if (!rtst.getEOF())
			{
				iCount = System.Int32.Parse(GlobalFunc.getCorrectValue(rtst.getField
					(0).getString()));
				rtst.close();
			}
			else
			{
				rtst.close();
			}

			return iCount;
		}

		/// <summary>
		/// 最近是否报检有报检未发送数据
		/// </summary>
		/// <param name="strRegNo">企业编号</param>
		public static bool getBaseDataSendFlag(String strRegNo)
		{
			bool bRet = false;
			int iCount = 0;
			// Sums the unsent counts from both apply tables. For example, 2 in Ciq_In_Apl plus 0
			// in Ciq_Out_Apl gives 2, which returns true.
			String strQuery = "select count(*) from " +
				"Ciq_In_Apl where reg_no = " + "'" + GlobalFunc.getSqlString
				(strRegNo) + "'" + " and SendFlag<2";
			ClsDataBaseCheck.openConn();
			stmt = new com.ms.wfc.data.Command();
			stmt.setActiveConnection(ClsDataBaseCheck.getConn());
			stmt.setCommandText(strQuery);
			rtst = stmt.execute();

			if (!rtst.getEOF())
			{
				iCount = System.Int32.Parse(GlobalFunc.getCorrectValue(rtst.getField
					(0).getString()));
				rtst.close();
			}
			else
			{
				rtst.close();
			}

			strQuery = "select count(*) from " +
				"Ciq_Out_Apl where reg_no = " + "'" + GlobalFunc.getSqlString
				(strRegNo) + "'" + " and SendFlag<2";
			stmt.setCommandText(strQuery);
			rtst = stmt.execute();

			if (rtst.getEOF())
			{
				rtst.close();
			}
			else
			{
				iCount = iCount + System.Int32.Parse(GlobalFunc.getCorrectValue
					(rtst.getField(0).getString()));
			}
			if (iCount > 0)
			{
				bRet = true;
			}
			rtst.close();
			return bRet;
		}

		/// <summary>
		/// 文件是否存在
		/// </summary>
		/// <param name="strFile">文件名称</param>
		/// <param name="strPath">路径</param>
		/// <returns></returns>
		public static bool FileIsBe(String strFile, String strPath)
		{
			bool blFileBe = false;
			// An empty strPath searches GlobalParam.getCurrentDir(); otherwise the path stays
			// empty until a matching subfolder is found.
			String strCheckPath = strPath.Equals("") ? GlobalParam.getCurrentDir() : "";

			String curDir = Application.StartupPath;
			String[] strDirNames = System.IO.Directory.GetDirectories(curDir);
			foreach (String strDir in strDirNames)
			{
				if (strDir.Replace('/', '\\').ToLower().Equals(new java.lang.StringBuffer().append
						(curDir.Replace('/', '\\')).append("\\").append(strPath).ToString().ToLower()))
				{
					strCheckPath = new java.lang.StringBuffer().append(GlobalParam
							.getCurrentDir()).append("\\").append(strPath).ToString();
					break;
				}
			}

			// A non-empty strPath with no matching subfolder returns false here, while an empty
			// strPath looks in GlobalParam.getCurrentDir() itself.
			if ((!strPath.Equals("")) && (strCheckPath.Equals("")))
			{
				return false;
			}
			// For example, strPath "telberix" and strFile "a.ini" look in getCurrentDir()\telberix
			// for exactly getCurrentDir()\telberix\a.ini.
			String[] strFiles = System.IO.Directory.GetFiles(strCheckPath);
			foreach (String str in strFiles)
			{
				// Full-path comparison, ordinal and case-sensitive; '/' (Mono's separator) counts as "\".
				if (str.Replace('/', '\\').Equals(new java.lang.StringBuffer().append(strCheckPath.Replace('/', '\\'))
						.append("\\").append(strFile).ToString()))
				{
					blFileBe = true;
					break;
				}
			}
			return blFileBe;
		}

		/// <summary>
		/// 判断该企业本月能否继续制单
		/// </summary>
		/// <param name="strInvNo">单据号</param>
		/// <param name="strRegNo">企业编号</param>
		/// <returns>false没有 true有</returns>
		public static bool GetIsMaySaveBill(String strInvNo, String strRegNo)
		{
			int iMax = 0;
			String strSql = "";
			int iLimitCount = GlobalParam.GetLimitBillCount();

			// The inner query groups by inv_no, so the outer count is the number of distinct other
			// invoices sent this month, with Apl_Date equal to the current "yyyy-MM". The invoice
			// being saved is excluded, so saving it again does not count against the limit.
			strSql = new java.lang.StringBuffer().append(
					"select count(*) from(" +
					"SELECT count(*) from Comm_SendBillList where reg_no='"
					).append(GlobalFunc.getSqlString(strRegNo)).append("' and Apl_Date='").append(System.
					DateTime.Now.ToString("yyyy-MM")).append(
					"'and inv_no<>'").append(GlobalFunc.getSqlString(strInvNo))
					.append("'  group by inv_no)").ToString();
			com.ms.wfc.data.Command qrystmt = new com.ms.wfc.data.Command();

			qrystmt.setActiveConnection(ClsDataBaseCheck.getConn());

			qrystmt.setCommandText(strSql);

			com.ms.wfc.data.Recordset rsQuery = qrystmt.execute();

			if (rsQuery.getEOF())
			{
				rsQuery.close();
				return true;
			}

			String strMax = GlobalFunc.getCorrectValue(rsQuery.getField(0).
				getString());

			if (!strMax.Equals(""))
			{
				iMax = System.Convert.ToInt32(strMax);
			}
			// The comparison is strict. With a limit of 10, ten other invoices still allow saving;
			// eleven refuse it.
			if (iMax > iLimitCount)
			{
				rsQuery.close();
				return false;
			}
			rsQuery.close();
			return true;
		}

		/// <summary>
		/// 判断该企业本月能否继续制单
		/// </summary>
		/// <param name="strRegNo">企业编号</param>
		/// <returns>false不可以 true可以</returns>
		public static bool GetIsMaySaveBill(String strRegNo)
		{
			// When GetLimitRegNo is false, saving is refused outright. Otherwise saving is allowed
			// only when reg_no is absent from Comm_SendRegNo.
			if (!GlobalParam.GetLimitRegNo())
			{
				return false;
			}
			String strSql = "";

			strSql = "select reg_no from Comm_SendRegNo WHERE reg_no='" + GlobalFunc.getSqlString(strRegNo) + "'";
			com.ms.wfc.data.Command qrystmt = new com.ms.wfc.data.Command();

			qrystmt.setActiveConnection(ClsDataBaseCheck.getConn());

			qrystmt.setCommandText(strSql);

			com.ms.wfc.data.Recordset rsQuery = qrystmt.execute();

			if (rsQuery.getEOF())
			{
				rsQuery.close();
				return true;
			}
			rsQuery.close();
			return false;
		}

		public ClsFuncCheck()
		{
		}
	} //end of class ClsFuncCheck
} //end of namespace telberix
