/*
 * Carries one message's routing and content fields as public strings that start empty, plus an
 * integer status flag. On construction it binds a command to the shared database connection.
 */
namespace telberix
{
	using System;

	/// <summary>
	/// Summary description for ClsCommInfo.
	/// </summary>
	public class ClsCommInfo
	{
		//传送到服务器之前的状态  正发信息到B2BModule时，置为2
		public int nStatusFlag = 0;

		public String strBusinessID = "";

		//信息数据
		public String strSendContent = "";
		public String strOtherSendContent = "";
		public String strSubject = "";
		public String strSendTime = "";
		public String strX_Sender = "";
		public String strX_Receiver = "";
		public String strX_SenderUID = "";
		public String strX_SNRF = "";
		public String strX_APRF = "";
		public String strX_SVRF = "";
		public String strX_SNRFR = "";
		public String strX_SUBAPRF = "";

		public String strX_RecvTime = "";

		public String strUser_log_id = "";

		public String strX_Mailer = "";

		public String strX_MessageID = "";

		public String strX_MessageIdOther = "";

		public String strWoodPackXml = "";

		[com.ms.vjsharp.cor.JavaFlags(0)]
		public com.ms.wfc.data.Command stmt = null;

		[com.ms.vjsharp.cor.JavaFlags(0)]
		public com.ms.wfc.data.Recordset rtst = null;

		public ClsCommInfo()
		{
			// The first construction may open the database, because getConn opens the connection
			// and runs the database upgrade while none exists. rtst stays null until other code
			// assigns it.
			stmt = new com.ms.wfc.data.Command();
			stmt.setActiveConnection(ClsDataBaseCheck.getConn());
		}
	} //end of class ClsCommInfo
} //end of namespace telberix
