
namespace telberix
{
	/**
	* 通信设备工厂类
	*/
	public class CommFactory
	{
		private static com.ms.wfc.data.Command stmt;
		private static com.ms.wfc.data.Recordset rtst;
		
		/// <summary>
		/// Picks the transport from the comm type saved in Comm_Param for the module the dialog
		/// names: 0 SMTP/POP3, 1 and 2 the two web service platforms. No saved type means 0.
		/// </summary>
		public static CommInterface Create(DlgCommInfo DispForm)
		{
			stmt = new com.ms.wfc.data.Command();
			stmt.setActiveConnection(ClsDataBaseCheck.getConn());
			stmt.setCommandText("SELECT CommType FROM Comm_Param WHERE ModuleID = ?");
			rtst = stmt.execute(new object[] { DispForm.getName() });
			string strCommType = rtst.getEOF() ? "" : GlobalFunc.getCorrectValue(rtst.getField(0).getString());
			rtst.close();
			if (strCommType.Equals("1"))
				return CreateWebServiceComm(DispForm);
			if (strCommType.Equals("2"))
				return CreateJABWebServiceComm(DispForm);
			return CreateCommSmtpPop3(DispForm);
		}

		// create commWebService
		public static CommWebService CreateWebServiceComm(DlgCommInfo DispForm)
		{
			// Each factory method builds a new channel bound to the given dialog. No instance is
			// cached or shared.
			CommWebService objCommWebService;
			objCommWebService = new CommWebService(DispForm);
			return objCommWebService;
		}
		
		// create commJABWebService
		public static CommJABWebService CreateJABWebServiceComm(DlgCommInfo DispForm)
		{
			CommJABWebService objCommJABWebService;
			objCommJABWebService = new CommJABWebService(DispForm);
			return objCommJABWebService;
		}

		// create commSmtpPop3
		public static CommSmtpPop3 CreateCommSmtpPop3(DlgCommInfo DispForm)
		{
			CommSmtpPop3 objCommSmtpPop3;
			objCommSmtpPop3 = new CommSmtpPop3(DispForm);
			return objCommSmtpPop3;
		}
		
		//creat irdex
		public static CommIrdex CreateCommIrdex(DlgCommInfo DisForm)
		{
			CommIrdex objCommIrdex;
			
			objCommIrdex = new CommIrdex( DisForm);
			return objCommIrdex;
		}	
	}
}
