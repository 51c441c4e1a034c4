using com.ms.wfc.data;

namespace telberix
{
	/**
	* 通信设备工厂类
	*/
	public class CommFactory
	{
		private static com.ms.wfc.data.Command stmt;
		private static com.ms.wfc.data.Recordset rtst;
		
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
