namespace telberix
{
	using System;

	using System.Runtime.CompilerServices;

	/// <summary>
	/// 报检单据备份
	/// </summary>
	public class BakDeclBill
	{
		private com.ms.wfc.data.Command stmt;

		private com.ms.wfc.data.Recordset rtst;

		public BakDeclBill()
		{
			stmt = null;
			rtst = null;
			// Binds to the shared connection, which getConn opens on first use.
			stmt = new com.ms.wfc.data.Command();
			stmt.setActiveConnection(ClsDataBaseCheck.getConn());
		}

		/// <summary>
		/// 获得 bak 文件名
		/// </summary>
		/// <param name="strInvNo">单据编号</param>
		/// <param name="strBillType">单据类型</param>
		/// <returns>RET bak文件名</returns>
		private String GetBillSaveName(String strInvNo, String strBillType)
		{
			// The name has the form yyyy-MM-dd-{type letter}-{invoice}-{HHmmssfffff}. The time part
			// is hours, minutes, seconds and five fractional-second digits. An invoice of "A/B:1"
			// becomes "AB1".
			String strRet = "";
			String strDate = System.DateTime.Now.ToString("yyyy-MM-dd");
			String strSendType = GetBussinesType(strBillType);

			String timeStamp = System.DateTime.Now.ToString("HHmmssfffff");

			// Strips characters that Windows does not allow in file names. The result may be
			// empty.
			strInvNo = strInvNo.Replace("/", "");

			strInvNo = strInvNo.Replace("\\", "");

			strInvNo = strInvNo.Replace("*", "");

			strInvNo = strInvNo.Replace("?", "");

			strInvNo = strInvNo.Replace(":", "");

			strInvNo = strInvNo.Replace("\"", "");

			strInvNo = strInvNo.Replace("<", "");

			strInvNo = strInvNo.Replace(">", "");

			strInvNo = strInvNo.Replace("|", "");

			strRet = new java.lang.StringBuffer().append(strDate).append
					("-").append(strSendType).append("-").append(strInvNo).
					append("-").append(timeStamp).ToString();
			return strRet;
		}

		/// <summary>
		/// 获得业务类型
		/// </summary>
		/// <param name="strType">报检类型</param>
		/// <returns>RET 拼音码</returns>
		private String GetBussinesType(String strType)
		{
			// Unknown types return an empty string, which leaves "--" in the file name.
			String strRet = "";
			if (strType.Equals("CHECK_OUT"))
			{
				strRet = "O";
			}
			else
			{
				if (strType.Equals("CHECK_IN"))
				{
					strRet = "I";
				}
				else
				{
					if (strType.Equals("CHECK_PACK"))
					{
						strRet = "P";
					}
				}
			}
			return strRet;
		}
	} //end of class BakDeclBill
} //end of namespace telberix
