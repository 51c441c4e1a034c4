using telberix.webservice.WebReference;

namespace telberix
{
	/// <summary>
	/// 网上申报: what both web service transports do with the declaration service, each through
	/// its own answer parsers.
	/// </summary>
	public class CommWebDeclare
	{
		/// <summary>
		/// The document kinds of the messages, for the fee service's bill query.
		/// </summary>
		public static java.util.Vector DocKinds(java.util.Vector vecMsg)
		{
			java.util.Vector vecKind = new java.util.Vector();
			for (int i = 0; i < vecMsg.size(); i++)
				vecKind.addElement(((MsgStruct) vecMsg.elementAt(i)).DocType);
			return vecKind;
		}

		/// <summary>
		/// Sends each message to the declaration service; parseReply judges the answer. A
		/// message the service takes leaves the outbox and its bill is marked sent, then sent()
		/// runs for it. 0, or -1 at the first message that fails.
		/// </summary>
		public static int SendAll(DlgCommInfo DispForm, com.ms.wfc.data.Command stmt, java.util.Vector vecMsg, string strUrl, System.Func<MsgStruct, string, bool> parseReply, System.Action<MsgStruct> sent)
		{
			if (DispForm != null)
			{
				DispForm.showMessage("开始发送单据，共" + vecMsg.size() + "份");
				DispForm.setProgress(vecMsg.size());
			}
			DeclareService service = new DeclareService();
			service.Url = strUrl;
			service.Timeout = GlobalParam.iWebServiceTimeOut;
			for (int i = 0; i < vecMsg.size(); i++)
			{
				MsgStruct msg = (MsgStruct) vecMsg.elementAt(i);
				try
				{
					if (DispForm != null)
						DispForm.showMessage("发送单据" + msg.EntNo);
					if (!parseReply(msg, service.declare(msg.SeqNo, msg.DocType, msg.strXml)))
						return -1;
				}
				catch (System.Exception e)
				{
					if (DispForm != null)
						DispForm.showError(-1, e.Message, "发送数据");
					return -1;
				}
				CommBill.MarkSent(stmt, msg.DocType, msg.EntNo);
				sent(msg);
				if (DispForm != null)
					DispForm.showProgress(i + 1);
			}
			if (DispForm != null)
				DispForm.showMessage("发送单据结束");
			return 0;
		}

		/// <summary>
		/// Fetches the waiting receipts, hands them to parseReceipts, then confirms the batch's
		/// SN so that they are not sent again. 0, or -1.
		/// </summary>
		public static int Receive(DlgCommInfo DispForm, string strUrl, System.Func<string, bool> parseReceipts)
		{
			if (DispForm != null)
				DispForm.showMessage("开始接收回执信息");
			try
			{
				DeclareService service = new DeclareService();
				service.Url = strUrl;
				service.Timeout = GlobalParam.iWebServiceTimeOut;
				string strXml = service.getReceipts();
				if (!parseReceipts(strXml))
					return -1;
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				doc.XmlResolver = null;
				doc.LoadXml(strXml);
				service.confirmReceipts(doc.SelectSingleNode("RECEIPTS/SN").InnerText);
			}
			catch (System.Exception e)
			{
				if (DispForm != null)
					DispForm.showError(-1, e.Message, "接收回执");
				return -1;
			}
			if (DispForm != null)
				DispForm.showMessage("接收回执信息结束");
			return 0;
		}

		/// <summary>
		/// The alert the fee error message appends for the balance the fee service gave.
		/// </summary>
		public static string BalanceAlert(string strBalance)
		{
			double dBalance;
			if (double.TryParse(strBalance, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dBalance) && dBalance > 0)
				return "当前余额：" + strBalance;
			return "余额不足，请及时续费！";
		}
	}
}
