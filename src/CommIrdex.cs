/*
 * Sends outbox records to a single receiver over a client connection of the exchange library and
 * logs what comes back. Conn, strSendID and strRevID are static, so every instance shares one
 * connection and one receiver, while the session, database command and fee flag belong to each
 * instance. InitConn configures and starts Conn from a freshly loaded ClsCommIRdex; InitComm
 * starts it if needed, creates the session and hooks rc_OnMessage and nr_OnReceipt to it. SendData
 * needs that session, and CloseConn or ClearComm stop the shared connection.
 */
using System;
using jlo = com.ms.vjsharp.lang;
using System.Security.Cryptography;

  
using telberix;

namespace telberix
{
    public partial class CommIrdex : CommInterface
    {
        
       
        public static System.String strServerIP;
        public static System.String strServerPort;
        public static System.String strSendID;
        public static System.String strSendPwd;
        public static System.String strRevID;
       
		public static Ninetowns.Irdex.Client.Connection Conn;
		public Ninetowns.Irdex.Client.Session sess;
		
        private telberix.DlgCommInfo DispForm;
        private com.ms.wfc.data.Command stmt;
        private com.ms.wfc.data.Recordset rtst;
        private bool bCanSendFeeData;
        
        /// <summary>
        /// The command is bound to the database at construction and reused by SendData for both the
        /// outbox query and CommBill.MarkSent.
        /// </summary>
        public CommIrdex(DlgCommInfo DispForm)
        {
            sess = null;
            this.DispForm = null;
            stmt = null;
            rtst = null;
            bCanSendFeeData = false;
			this.DispForm = DispForm;
			
            stmt = new com.ms.wfc.data.Command();
            stmt.setActiveConnection( ClsDataBaseCheck.getConn() ); 
        }
        
		/// <summary>
		/// Returns -1 only when server host, port, user or password is empty; a failed config load
		/// and a failed start both return 0, so 0 does not mean connected.
		/// </summary>
		public static int InitConn()
		{
			ClsCommIRdex config = new ClsCommIRdex();
			if(!config.loadComm())
			{
				return 0;
			}
			if (jlo.StringImpl.equals(config.strServerIP, "") || jlo.StringImpl.equals(config.strServerPort, "") || jlo.StringImpl.equals(config.strSendID, "") || jlo.StringImpl.equals(config.strSendPwd, ""))
				return -1;
			strSendID = config.strSendID;
			strRevID = config.strRevID;
			
			Conn.ServerHost = config.strServerIP;
			// Parsed as a decimal integer; non-numeric port text throws here, outside the try, and
			// the exception leaves InitConn.
			Conn.Port = new java.lang.Integer(config.strServerPort).intValue();
			Ninetowns.Irdex.Client.Uid uid = new Ninetowns.Irdex.Client.Uid(config.strSendID);
			Conn.ServerName = "es3000";
			Conn.UID = uid;
			Conn.Password = config.strSendPwd;
			Conn.AutoReconnectionTime = 5;
			Conn.KeySN = "5";
			// Proxy settings apply only when isProxy read exactly true; an unknown proxytype sets
			// ProxyType.None but still passes host, port and credentials.
			if (jlo.StringImpl.equals(config.strUseProxy, "1"))
			{
				if (jlo.StringImpl.equals(config.strProxyType, "Socket4"))
					Conn.Proxytype = Ninetowns.Irdex.Client.ProxyType.Socket4;
				else if (jlo.StringImpl.equals(config.strProxyType, "Socket5"))
					Conn.Proxytype = Ninetowns.Irdex.Client.ProxyType.Socket5;
				else
					Conn.Proxytype = Ninetowns.Irdex.Client.ProxyType.None;
				Conn.ProxyHost = config.strProxyIP;
				Conn.ProxyPort = config.strProxyPort;
				Conn.ProxyUserName = config.strPorxyUsr;
				Conn.ProxyPassword = config.strProxyPwd;
			}
			try
			{
				Conn.SynStart();
			}
			catch (System.Exception e)
			{
				System.Console.WriteLine(e.ToString());
				java.lang.System.@out.println(e.Message);
			}
			return 0;
		}
		
		/// <summary>
		/// Connects first if needed (-1 when the settings are incomplete), then reapplies the
		/// configuration and creates a new session.
		/// Handlers are registered here, so receipts are handled only after this call.
		/// </summary>
		public virtual int InitComm()
		{
			// InitConn runs only when Conn is not connected, and because it returns 0 even after a
			// failed start, only its -1 stops InitComm here.
			if (!Conn.isConnected() && InitConn() == -1)
				return -1;
			
			ClsCommIRdex config = new ClsCommIRdex();
			// A failed load returns 0 without creating a session, so sess keeps its previous value
			// and SendData still refuses if that was null.
			if(!config.loadComm())
			{
				return 0;
			}
			
			strSendID = config.strSendID;
			strRevID = config.strRevID;
			
			Conn.ServerHost = config.strServerIP;
			Conn.Port = new java.lang.Integer(config.strServerPort).intValue();
			Ninetowns.Irdex.Client.Uid uid = new Ninetowns.Irdex.Client.Uid(config.strSendID);
			Conn.ServerName = "es3000";
			Conn.UID = uid;
			Conn.Password = config.strSendPwd;
			Conn.AutoReconnectionTime = 5;
			Conn.KeySN = "5";
			if (jlo.StringImpl.equals(config.strUseProxy, "1"))
			{
				if (jlo.StringImpl.equals(config.strProxyType, "Socket4"))
					Conn.Proxytype = Ninetowns.Irdex.Client.ProxyType.Socket4;
				else if (jlo.StringImpl.equals(config.strProxyType, "Socket5"))
					Conn.Proxytype = Ninetowns.Irdex.Client.ProxyType.Socket5;
				else
					Conn.Proxytype = Ninetowns.Irdex.Client.ProxyType.None;
				Conn.ProxyHost = config.strProxyIP;
				Conn.ProxyPort = config.strProxyPort;
				Conn.ProxyUserName = config.strPorxyUsr;
				Conn.ProxyPassword = config.strProxyPwd;
			}
			sess = Conn.CreateSession();
			sess.AcknowledgeMode = Ninetowns.Irdex.Client.AcknowledgeMode.Auto;
			Ninetowns.Irdex.Client.MessageReceiver messageReceiver = sess.CreateMessageReceiver();
			messageReceiver.OnMessage += new Ninetowns.Irdex.Client.MessageListenerHandle(rc_OnMessage);
			Ninetowns.Irdex.Client.NotificationReceiver notificationReceiver = sess.CreateNotificationReceiver();
			notificationReceiver.OnReceipt += new Ninetowns.Irdex.Client.NotificationListenerHandle(nr_OnReceipt);
			return 0;
		}
        
        /// <summary>
        /// Sets the flag when the balance is positive, or else when balance plus credit is
        /// positive: balance -20 and credit 50 give 30, so true. An empty balance leaves the flag
        /// unchanged, and nothing here clears it once set.
        /// </summary>
        private void  SetbCanSendFeeData()
		{
			System.String strTemp = telberix.GlobalParam.getLicense().strBalance;
			if (!strTemp.Equals(""))
			{
				double dTemp = 0;
				dTemp = java.lang.Double.parseDouble(strTemp);
				if (dTemp > 0)
				{
					bCanSendFeeData = true;
					return ;
				}
				else
				{
					strTemp = telberix.GlobalParam.getLicense().strCredit;
					
					dTemp += java.lang.Double.parseDouble(strTemp);
					if (dTemp > 0)
					{
						bCanSendFeeData = true;
						return ;
					}
				}
			}
		}
        
        public virtual bool bGetSendTypeState()
		{
			return this.bCanSendFeeData;
		}
        
		private void  asyn_SendCmd_CB(System.Object sender, Ninetowns.Irdex.Client.Receipt rcpt, System.Object cbArg)
		{
			return ;
		}

		/// <summary>
		/// Receipt.Type picks the branch: true prints the receipt text with its Snrf and Svrf
		/// values, false prints the error; output goes only to the console.
		/// </summary>
		private void  nr_OnReceipt(System.Object sender, Ninetowns.Irdex.Client.Notification notify)
		{
			Ninetowns.Irdex.Client.Receipt receipt = (Ninetowns.Irdex.Client.Receipt)notify;
			System.String msg = "";
			System.String sFrom = receipt.From.FullUser;
			
			if (receipt == null)
				return ;
			if (receipt.Type)
			{
				
				msg = "From " + sFrom + " :\r\n\n" + System.DateTime.Now + " 收到" + receipt.From + " 的回执：\n" + receipt.receipt;
				java.lang.System.@out.println("From " + sFrom + " :\r\n\n" + System.DateTime.Now + " 收到" + receipt.From + " 的回执：\n" + receipt.receipt);
				
				msg = "From " + sFrom + " :\nsnrf=" + receipt.Snrf + "\nsvrf=" + receipt.Svrf;
				java.lang.System.@out.println("From " + sFrom + " :\nsnrf=" + receipt.Snrf + "\nsvrf=" + receipt.Svrf);
			}
			else
				java.lang.System.@out.println("From " + sFrom + " :\r\n\n" + System.DateTime.Now + " 收到" + receipt.From + " 的回执：\n" + receipt.error);
		}
		
		/// <summary>
		/// Incoming messages arrive through rc_OnMessage, so this poll reads nothing and returns 0.
		/// </summary>
		public virtual int ReceiveData()
		{
			return 0;
		}
		
		/// <summary>
		/// Stopping the static Conn affects every instance; the call is skipped when Conn is null
		/// or already disconnected.
		/// </summary>
		public static void  CloseConn()
		{
			if (Conn != null && Conn.isConnected())
				Conn.Stop();
		}
		
		public virtual int ClearComm()
		{
			CloseConn();
			return 0;
		}
		public virtual System.String Get_strRspCount()
		{
			return "0";
		}

		/// <summary>
		/// Sends every outbox row to the receiver over the session InitComm created; a sent row
		/// leaves the outbox and its bill is marked sent.
		/// </summary>
		public virtual int SendData()
		{
			// Refuses with -1 when InitComm has not produced a session or the shared connection is
			// down, and shows the message on the dialog if one was given.
			if (sess == null || !Conn.isConnected())
			{
				if (DispForm != null)
					DispForm.showError(-1, "没有连接交换平台", "发送数据");
				return -1;
			}
			stmt.setCommandText("SELECT BUSINESSID, BusinessDocKind, SendContent FROM COMM_INFOSMTPPOP3");
			rtst = stmt.execute();
			// All rows are copied out and the recordset closed before sending, because stmt is
			// reused by CommBill.MarkSent inside the loop; each row holds BUSINESSID,
			// BusinessDocKind and SendContent in that order.
			java.util.Vector vecRows = new java.util.Vector();
			while (!rtst.getEOF())
			{
				vecRows.addElement(new System.String[] { telberix.GlobalFunc.getCorrectValue(rtst.getField(0).getString()), telberix.GlobalFunc.getCorrectValue(rtst.getField(1).getString()), telberix.GlobalFunc.getCorrectValue(rtst.getField(2).getString()) });
				rtst.moveNext();
			}
			rtst.close();
			for (int i = 0; i < vecRows.size(); i++)
			{
				System.String[] row = (System.String[]) vecRows.elementAt(i);
				Ninetowns.Irdex.Client.Message message = new Ninetowns.Irdex.Client.Message();
				// Every message goes to the same strRevID from the last InitConn or InitComm, with
				// SendContent as the body; the ID and kind are used only for marking.
				message.To = new Ninetowns.Irdex.Client.Uid(strRevID);
				message.Body = row[2];
				try
				{
					sess.Send(message);
				}
				catch (System.Exception e)
				{
					if (DispForm != null)
						DispForm.showError(-1, e.Message, "发送数据");
					// The first failed send ends the loop: earlier rows are already marked, and
					// the failing row and those after it stay for the next call.
					return -1;
				}
				CommBill.MarkSent(stmt, row[1], row[0]);
			}
			return 0;
		}

		private void rc_OnMessage(System.Object sender, Ninetowns.Irdex.Client.Message message)
		{
			java.lang.System.@out.println("From " + message.From.FullUser + " :\r\n\n" + System.DateTime.Now + " 收到" + message.From + " 的消息：\n" + message.Body);
		}
    }
}
