/*
 * Holds a message, operator, document type, business ID and password, set only through the
 * five-argument constructor; no member here reads them.
 */
namespace telberix
{
	public class SendMsg
	{

		private string MessageData;

		private string Operater;

		private string DocType;

		private string BusinessID;

		private string Password;

		public SendMsg()
		{
		}

		public SendMsg(string strMsg, string strOperator, string strDocType, string strBuID, string strPwd)
		{
			this.MessageData = strMsg;
			this.Operater = strOperator;
			this.DocType = strDocType;
			this.BusinessID = strBuID;
			this.Password = strPwd;
		}

	}
}
