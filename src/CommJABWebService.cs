/*
 * Sends queued declaration messages to a declaration web service, collects receipts from a receipt
 * service, and reports per-bill fee data to a billing service. SendData reads the queue table,
 * optionally signs each message, checks bill state with the billing service in fee mode, then
 * hands the messages to the shared sender, whose reply is checked by parseRetXML. ReceiveData
 * passes each receipt document to parseMsgXMLFile, which writes every receipt row. Failed fee
 * posts are stored in a temporary fee table, which scanTableTempFee later replays. InitComm must
 * run first, because the URLs and the signing flag it loads are read by the send and receive
 * paths, and all database work goes through the one shared Command.
 */
using System;
namespace telberix
{
	using com.ms.vjsharp.cor;
	using java.util;
	using GlobalParam = telberix.GlobalParam;
	using InputStream = java.io.InputStream;
	using FileInputStream = java.io.FileInputStream;
	using IOException = java.io.IOException;
	using FileNotFoundException = java.io.FileNotFoundException;
	using ByteArrayInputStream = java.io.ByteArrayInputStream;
	using CharArrayReader = java.io.CharArrayReader;
	using Convert = System.Convert;
	using Encoding = System.Text.Encoding;
	using Exception = java.lang.Exception;
	using XmlDocument = System.Xml.XmlDocument;
	using XmlNode = System.Xml.XmlNode;
	using XmlNodeList = System.Xml.XmlNodeList;
	using Command = com.ms.wfc.data.Command;
	using Recordset = com.ms.wfc.data.Recordset;
	using EventLog = System.Diagnostics.EventLog;
	using X509Certificate = System.Security.Cryptography.X509Certificates.X509Certificate;
	using RemoteDataControlService = telberix.webservice.WebReference.RemoteDataControlService;
	using ClsPay = telberix.net.ClsPay;
	using ClsPayReceive = telberix.net.ClsPayReceive;
	using CryptographyHelper = Telnoto.Security.CryptographyHelper;
	using CommToken = Telnoto.Security.CommToken;
	
	/// <summary> Class for Comm module.
	/// 
	/// </summary>
	[JavaInterfaces("1;telberix/CommInterface;")]
	public partial class CommJABWebService : CommInterface
	{
		/// <summary>
		/// Last error code and detail set by the billing calls. These are instance fields that
		/// persist across calls, so a method that does not assign errCode returns whatever an
		/// earlier call left in it.
		/// </summary>
		public int errCode;
		public string errDetail = "";
		/// <summary>
		/// Number of receipts written by the most recent parseMsgXMLFile call, held as a string.
		/// </summary>
		public string strRspCount = "";
		public bool bSendTmpFeeFinish;
		public string isSSL = "";
		public string isSing = "";

		/// <summary> 有关Comm模块的URL</summary>
		public string strDeclServiceUrl = "";
		public string strRspServiceUrl = "";
		private DlgCommInfo DispForm;
		private telberix.net.ClsPay Pay;
		private telberix.net.ClsPayReceive PayReceive;
		private Command stmt;
		private Recordset rtst;
		private Recordset rtst2;
		private CommEDIHeader ediHeader;
		private string OrgCode = "";
		private string strServerName = "";
		private X509Certificate cert;
		private string strCertSerialNo = "";
		private EventLog eventLog; //系统日志
		private string MidAlert = "3"; //即将到期提示是否弹出
		private string AfterAlert = "4"; //已经到期是否弹出提醒
		/// <summary>
		/// Starts false and is set only by SetbCanSendFeeData, which can only set it to true, so
		/// once true it stays true for the life of the object. While it is true, sendFeeData makes
		/// no remote call and scanTableTempFee stops at once.
		/// </summary>
		private bool bCanSendFeeData;
		
		/// <summary>
		/// Pay and PayReceive are fetched only when the ALLOWSENDBILL switch is on; otherwise they
		/// stay null.
		/// </summary>
		public CommJABWebService(DlgCommInfo DispForm)
		{
			this.DispForm = DispForm;
			stmt = new Command();
			stmt.setActiveConnection(telberix.ClsDataBaseCheck.getConn());
			if (GlobalFunc.getSwitchState("telberix", "ALLOWSENDBILL", false))
			{
				Pay = telberix.net.ClsPay.getInstance();
				PayReceive = telberix.net.ClsPayReceive.getInstance();
			}
			MidAlert = "3";
			AfterAlert = "4";
		}
		
		//2014-10-29:只有在余额不足，并且信用额度没有的情况下，才计入计费数据。
		public virtual bool bGetSendTypeState()
		{
			// Reports the flag that SetbCanSendFeeData may have raised after a failed call to the
			// billing service.
			return bCanSendFeeData;
		}
		
		/// <summary>
		/// Raises bCanSendFeeData when the licence balance is positive, or when balance plus credit
		/// is positive. For example, a balance of "-20" and a credit of "50" give 30, so the flag
		/// becomes true. An empty balance string leaves the flag unchanged.
		/// </summary>
		private void  SetbCanSendFeeData()
		{
			string tmpValue = telberix.GlobalParam.getLicense().strBalance;
			if (!com.ms.vjsharp.lang.StringImpl.Equals(tmpValue, ""))
			{
				double BalanceValue = java.lang.Double.parseDouble(tmpValue);
				if (BalanceValue > 0)
					bCanSendFeeData = true;
				else
				{
					tmpValue = telberix.GlobalParam.getLicense().strCredit;
					BalanceValue += java.lang.Double.parseDouble(tmpValue);
					if (BalanceValue > 0)
						bCanSendFeeData = true;
				}
			}
		}
		
		public virtual int ClearComm()
		{
			return 0;
		}
		
		public virtual string Get_strRspCount()
		{
			// Returns the count written by the last receipt parse, or "" if no receipt has been
			// parsed yet.
			return strRspCount.ToString();
		}
		
		/// <summary> 取得当前需要发送单据集合</summary>
		private Vector GetSendList()
		{
			string strSQL = "";
			Vector vectOutPut = new Vector();
			// Every row in the queue table becomes one MsgStruct, and null columns are turned into
			// empty strings first.
			strSQL = "SELECT BUSINESSID,X_APRF,X_SNRF,X_SenderUID,SendContent FROM COMM_INFOSMTPPOP3";
			
			stmt.setCommandText(strSQL);
			rtst = stmt.execute();
			while (!rtst.getEOF())
			{
				string strBusinessID = rtst.getField(0).getString();
				if (strBusinessID == null)
					strBusinessID = "";
				string strAprf = rtst.getField(1).getString();
				if (strAprf == null)
					strAprf = "";
				string strSnrf = rtst.getField(2).getString();
				if (strSnrf == null)
					strSnrf = "";
				string strSenderUID = rtst.getField(3).getString();
				if (strSenderUID == null)
					strSenderUID = "";
				MsgStruct msg = new MsgStruct();
				msg.DocType = strAprf;
				msg.EntNo = strSnrf;
				//报文类型
				string strXmlFile = rtst.getField("SENDCONTENT").getString();
				if (strXmlFile == null)
					strXmlFile = "";
				// When isSing is "1", content containing "xml version=" is signed as XML and any
				// other content is signed as EDI, before it is encoded.
				if (com.ms.vjsharp.lang.StringImpl.Equals(isSing, "1"))
				{
					Telnoto.Security.CryptographyHelper helper = new CryptographyHelper();
					if (strXmlFile.IndexOf("xml version=") >= 0)
					{
						strXmlFile = helper.SignXML(strXmlFile); //电子签名(XML)
					}
					else
					{
						strXmlFile = helper.SignEDI(strXmlFile); //电子签名 (EDI)
					}
				}
				// The possibly signed text is encoded with the system default code page and then
				// Base64-encoded into strXml.
				msg.strXml = Convert.ToBase64String(Encoding.Default.GetBytes(strXmlFile));
				//在业务序列号后面加个上I，在业务序列号后加一个E
				if (com.ms.vjsharp.lang.StringImpl.equals(strAprf, "CHECK_IN"))
					msg.SeqNo = new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(strSenderUID).append("I").toString()).append(strSnrf).toString();
				// SeqNo is the sender UID, then a letter for the kind, then the SNRF value. For
				// example, sender "U1", CHECK_OUT and "123" give "U1E123". Kinds other than the
				// three listed leave SeqNo unset.
				if (com.ms.vjsharp.lang.StringImpl.equals(strAprf, "CHECK_OUT"))
					msg.SeqNo = new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(strSenderUID).append("E").toString()).append(strSnrf).toString();
				//20101022 装箱清单
				if (com.ms.vjsharp.lang.StringImpl.equals(strAprf, "CHECK_PACK"))
					msg.SeqNo = new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(strSenderUID).append("P").toString()).append(strSnrf).toString();
				vectOutPut.addElement(msg);
				rtst.moveNext();
			}
			rtst.close();
			return vectOutPut;
		}

		private int UpdateDocStuts(string STR_APL_NO, string RspDesc)
		{
			return 0;
		}
		
		public virtual string GetCode(string strItem)
		{
			// Returns the text between the last "(" and the last ")". For example, "ABC(12)" gives
			// indexes 3 and 6, so substring(4, 6) returns "12". The input is expected to contain
			// both brackets in that order.
			string strSource = strItem;
			int index;
			int lastIndex;
			
			//Begin的index
			index = strSource.LastIndexOf("(");
			//End的index
			lastIndex = strSource.LastIndexOf(")");
			return com.ms.vjsharp.lang.StringImpl.substring(strSource, index + 1, lastIndex);
		}
		
		/// <summary>
		/// Expects a DECLARE_RESULT root. If the root has no children, all four values stay empty,
		/// the result code is not "0", and the method reports failure.
		/// </summary>
		public virtual bool parseRetXML(string xmlStr, string inv_no, string DocType)
		{
			string DECL_NO = "";
			string RESULT_CODE = "";
			string DETAIL = "";
			string CAS_RESPONSE = "";
			
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.LoadXml(xmlStr);
			XmlNode root = doc.SelectSingleNode("DECLARE_RESULT");
			if (root.ChildNodes.Count > 0)
			{
				RESULT_CODE = root.SelectSingleNode("RESULT_CODE").InnerText;
				DETAIL = root.SelectSingleNode("DETAIL").InnerText;
				DECL_NO = root.SelectSingleNode("DECL_NO_RETURN").InnerText;
				CAS_RESPONSE = root.SelectSingleNode("CAS_RESPONSE").InnerText;
			}
			
			// Success needs both the server verification of CAS_RESPONSE to return "success" and
			// RESULT_CODE to equal "0"; only then is the returned declaration number saved against
			// the bill.
			string result = Telnoto.Security.CommToken.VerifyServer(CAS_RESPONSE);
			if (com.ms.vjsharp.lang.StringImpl.equals(result, "success") && com.ms.vjsharp.lang.StringImpl.equals(RESULT_CODE, "0"))
			{
				SaveServiceSN(inv_no, DocType, DECL_NO);
				return true;
			}
			else
			{
				int nCode;
				// A result code that is not an integer, including an empty one, is shown as -1,
				// and the verification result is appended to the detail.
				if (DispForm != null)
					DispForm.showError(int.TryParse(RESULT_CODE, out nCode) ? nCode : -1, DETAIL + "{CAS服务：" + result + "}", "发送数据");
				return false;
			}
		}
		
		/// <summary>
		/// Returns false if any receipt row fails to save, but keeps processing the remaining rows
		/// instead of stopping at the first failure.
		/// </summary>
		public virtual bool parseMsgXMLFile(string xmlStr)
		{
			string DECL_GET_NO = "";
			string DECL_NO = "";
			string RSP_NO = "";
			string RECEIPT_CODES = "";
			string RECEIPT_DETAILS = "";
			string RECEIPT_DATE = "";
			string SN = "";
			bool retstate = true;
			int UpCNT = 0;
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.LoadXml(xmlStr);
			XmlNode root = doc.SelectSingleNode("RECEIPTS");
			SN = root.SelectSingleNode("SN").InnerText;
			// The SN element is itself a child of RECEIPTS, but it has no DECL_NO child, so the
			// check below skips it along with any other non-receipt node.
			for (int i = 0; i < root.ChildNodes.Count; i++)
			{
				XmlNode item = root.ChildNodes.Item(i);
				if (item.SelectSingleNode("DECL_NO") != null)
				{
					DECL_NO = item.SelectSingleNode("DECL_NO").InnerText;
					RSP_NO = item.SelectSingleNode("RSP_NO").InnerText;
					RECEIPT_CODES = item.SelectSingleNode("RECEIPT_CODES").InnerText;
					RECEIPT_DATE = item.SelectSingleNode("RECEIPT_DATE").InnerText;
					DECL_GET_NO = item.SelectSingleNode("DECL_GET_NO").InnerText;
					RECEIPT_DETAILS = item.SelectSingleNode("RECEIPT_DETAILS").InnerText;
					// Each receipt is written through CommBill.SaveReceipt using the shared
					// Command; only successful writes are counted.
					if (!this.updateRspTable(DECL_NO, RECEIPT_CODES, RECEIPT_DATE, DECL_GET_NO, RECEIPT_DETAILS))
						retstate = false;
					else
						UpCNT++;
				}
			}
			// For example, three receipts with one failed write give strRspCount "2" and a return
			// value of false.
			strRspCount = new java.lang.StringBuffer().append("").append(UpCNT).toString();
			
			if (DispForm != null)
				DispForm.showMessage("正在清除已收回执！");
			//每获取一次回执文件给予提示，防止窗体看起来像死掉了
			return retstate;
		}
		
		/// <summary> 提示是续费金额</summary>
		public virtual void  AlertMessage(string AlertType)
		{
			string msgboxmessages = "";
			// Nothing is shown unless the alert switch is "1" and the alert state is not "0".
			if (telberix.GlobalParam.LicenseInfo.strAlertSwith.Equals("1") && (!telberix.GlobalParam.LicenseInfo.strAlertState.Equals("0")))
			{
				msgboxmessages = new java.lang.StringBuffer().append(msgboxmessages).append(new java.lang.StringBuffer().append("   ").append(telberix.GlobalParam.LicenseInfo.strAlertDesc).toString()).toString();
				// Software type "0" adds the service end date to the message; any other type adds
				// the remaining balance.
				if (telberix.GlobalParam.LicenseInfo.strSoftwareType.Equals("0"))
					msgboxmessages = new java.lang.StringBuffer().append(msgboxmessages).append(new java.lang.StringBuffer().append("   服务到期日：").append(telberix.GlobalParam.LicenseInfo.strServiceDate).toString()).toString();
				else
					msgboxmessages = new java.lang.StringBuffer().append(msgboxmessages).append(new java.lang.StringBuffer().append("   余额：").append(telberix.GlobalParam.LicenseInfo.strBalance).toString()).toString();
				// The box appears only when the caller's AlertType matches the current alert
				// state, for example the MidAlert value "3" or the AfterAlert value "4".
				if (com.ms.vjsharp.lang.StringImpl.Equals(AlertType, telberix.GlobalParam.LicenseInfo.strAlertState))
					System.Windows.Forms.MessageBox.Show(null, msgboxmessages, "提示信息", System.Windows.Forms.MessageBoxButtons.OK);
			}
		}
		
		/// <summary> 付费系统_检索单据状态接口处理    query
		/// 将所有的模块的状态一起检索. 这样可以防止数据回显到用户界面时"非常慢"的情况;
		/// input:
		/// vectDocKind map集合的类型（kind） 目前改为导出单模块不单独查询状态
		/// </summary>
		public virtual int queryBillState(Vector vectDocKind)
		{
			CommJABWebService theOne = this;
			int iDocCountCheckout = 0;
			int iDocCountCheckin = 0;
			int iDocCountPack = 0;
			// Counts the document kinds; kinds other than the three listed are ignored.
			for (int i = 0; i < vectDocKind.size(); i++)
			{
				string kind = (string) vectDocKind.elementAt(i);
				if (com.ms.vjsharp.lang.StringImpl.equals(kind, "CHECK_OUT"))
					iDocCountCheckout += 1;
				else if (com.ms.vjsharp.lang.StringImpl.equals(kind, "CHECK_IN"))
					iDocCountCheckin += 1;
				else if (com.ms.vjsharp.lang.StringImpl.equals(kind, "CHECK_PACK"))
					iDocCountPack += 1;
			}
			
			string strCORPCODE = telberix.GlobalParam.getLicense().strCorpCode.ToString();
			string strCORPPASS = GlobalFunc.getPrivateProfilestring("RegInfo", "PassWord_Valid", telberix.GlobalParam.strRegFile);
			
			string strMODULEID = "";
			// Builds the module string from the counts. For example, two CHECK_OUT and one
			// CHECK_PACK give "module10:2;module12:1;". Kinds with a zero count are left out.
			if (iDocCountCheckout > 0)
				strMODULEID = new java.lang.StringBuffer().append(strMODULEID).append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("module10:").append(iDocCountCheckout).toString()).append(";").toString()).toString();
			if (iDocCountCheckin > 0)
				strMODULEID = new java.lang.StringBuffer().append(strMODULEID).append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("module11:").append(iDocCountCheckin).toString()).append(";").toString()).toString();
			if (iDocCountPack > 0)
				strMODULEID = new java.lang.StringBuffer().append(strMODULEID).append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("module12:").append(iDocCountPack).toString()).append(";").toString()).toString();
			
			try
			{
				RemoteDataControlService rdcs = new RemoteDataControlService();
				rdcs.Url = telberix.GlobalParam.strFeeServiceUrl;
				rdcs.Timeout = telberix.GlobalParam.iWebServiceTimeOut * 5;
				string retstr = rdcs.getBillState(strCORPCODE, strCORPPASS, strMODULEID);
				// The reply is split on ";", and its first field is parsed as the error code. A
				// reply that does not start with "0" must have at least three fields, read here as
				// the balance and the message.
				string[] strary = (new System.Text.RegularExpressions.Regex(";")).Split(retstr);
				errCode = System.Convert.ToInt32(strary[0]);
				if (!(retstr.StartsWith("0")))
				{
					errDetail = new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("\n剩余余额：").append(strary[1]).toString()).append("\n提示信息：").toString()).append(strary[2]).toString();
					// BalanceAlert turns the returned balance into extra text that is appended to
					// the error shown to the user.
					errDetail = new java.lang.StringBuffer().append(errDetail).append(new java.lang.StringBuffer().append("\r\n").append(BalanceAlert(strary[1])).toString()).toString();
					if (DispForm != null)
						DispForm.showError(errCode, errDetail, "访问计费服务器");
					return errCode;
				}
				return errCode;
			}
			catch (System.Exception e)
			{
				// Any failure, including a failed call or a bad reply, gives -1005, which makes
				// SendData stop. If the licence balance or credit allows it, the code becomes 1004
				// instead, which is positive, so sending goes on.
				errCode = - 1005;
				if (!bCanSendFeeData)
					theOne.SetbCanSendFeeData();
				if (bCanSendFeeData)
					errCode = 1004;
				return errCode;
			}
		}
		
		/// <summary> 付费系统_单据计费数据接口处理 billsendbill
		/// input:
		/// strModuleId
		/// strBillId
		/// strBillNo
		/// strReceiveCode
		/// strSendState
		/// </summary>
		public virtual int sendFeeData(string strModuleId, string strCORPPASS, string strBillId, string strBillNo, string strReceiveCode, string strSendState)
		{
			CommJABWebService theOne = this;
			
			string strCORPCODE = telberix.GlobalParam.getLicense().strCorpCode.ToString();
			string tmpCORPPASS = "";
			// An empty password argument means the password is read from the registration file, as
			// the SendData callback does.
			if (com.ms.vjsharp.lang.StringImpl.Equals(strCORPPASS, ""))
			{
				tmpCORPPASS = GlobalFunc.getPrivateProfilestring("RegInfo", "PassWord_Valid", telberix.GlobalParam.strRegFile);
			}
			else
			{
				tmpCORPPASS = strCORPPASS;
			}
			bool bNoError = true;
			string retstr = null;
			
			try
			{
				// The remote post is made only while bCanSendFeeData is false; otherwise bNoError
				// stays true and nothing is stored.
				if (!bCanSendFeeData)
				{
					//添加对webservice异常的处理
					RemoteDataControlService rdcs = new RemoteDataControlService();
					rdcs.Url = telberix.GlobalParam.strFeeServiceUrl;
					rdcs.Timeout = telberix.GlobalParam.iWebServiceTimeOut * 5;
					retstr = rdcs.postBillData(strCORPCODE, tmpCORPPASS, strModuleId, strBillId, strBillNo, strReceiveCode, strSendState);
					if (!(retstr.StartsWith("0")))
					{
						// If a failed reply contains the text for "password" past its first
						// character, the post is retried once with the password read from the
						// registration file.
						if (retstr.IndexOf("密码") > 0)
						{
							tmpCORPPASS = GlobalFunc.getPrivateProfilestring("RegInfo", "PassWord_Valid", telberix.GlobalParam.strRegFile);
							retstr = rdcs.postBillData(strCORPCODE, tmpCORPPASS, strModuleId, strBillId, strBillNo, strReceiveCode, strSendState);
						}
						
						if (!(retstr.StartsWith("0")))
						{
							bNoError = false;
							// A failed reply has the form "code;detail": the text before the first
							// ";" becomes errCode and the rest becomes errDetail.
							int index = retstr.IndexOf(";", 0);
							string tmpstr = retstr.Substring(0, (index) - (0));
							errCode = System.Convert.ToInt32(tmpstr);
							errDetail = retstr.Substring(index + 1);
							if (DispForm != null)
							{
								DispForm.showError(errCode, errDetail, "提交计费数据");
							}
						}
					}
				}
			}
			catch (System.Exception e)
			{
				// After an exception errCode is assigned only when the balance check raises the
				// flag; otherwise it keeps its earlier value, and the bill is still stored below.
				System.Console.WriteLine(e.ToString());
				bNoError = false;
				if (!bCanSendFeeData)
					theOne.SetbCanSendFeeData();
				if (bCanSendFeeData)
					errCode = 1003;
			}
			finally
			{
				// Runs after both a rejected reply and an exception, saving the bill in
				// Ciqs_TMP_Fee so scanTableTempFee can post it again. Empty bill numbers and
				// receive codes are turned into null before they are built into the INSERT
				// statement.
				if (!bNoError)
				{
					//当产生计费错误的情况下；
					if (com.ms.vjsharp.lang.StringImpl.equals(strBillNo, ""))
						strBillNo = null;
					//当字段输入为空时
					if (com.ms.vjsharp.lang.StringImpl.equals(strReceiveCode, ""))
						strReceiveCode = null;
					//当字段输入为空时
					string strSQL = new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("INSERT INTO Ciqs_TMP_Fee (CORPCODE, CORPPASS, MODULEID, BILLID, BILLNO, RECEIVECODE, SENDSTATE) VALUES('").append(GlobalFunc.getSqlString(strCORPCODE)).toString()).append("','").toString()).append(GlobalFunc.getSqlString(tmpCORPPASS)).toString()).append("','").toString()).append(GlobalFunc.getSqlString(strModuleId)).toString()).append("','").toString()).append(GlobalFunc.getSqlString(strBillId)).toString()).append("','").toString()).append(GlobalFunc.getSqlString(strBillNo)).toString()).append("','").toString()).append(GlobalFunc.getSqlString(strReceiveCode)).toString()).append("','").toString()).append(GlobalFunc.getSqlString(strSendState)).toString()).append("')").toString();
					stmt.setCommandText(strSQL);
					stmt.execute();
				}
			}
			return errCode;
		}
		
		/// <summary> 对单据批量提交计费数据处理</summary>
		public virtual bool scanTableTempFee()
		{
			// Only software type "1" replays stored fee rows; any other type returns true at once.
			string strSQL;
			int iRet = 0;
			//返回码
			if (com.ms.vjsharp.lang.StringImpl.equals(telberix.GlobalParam.getLicense().strSoftwareType.ToString(), "1"))
			{
				//查询并发送没有发送计费数据.通过定时器调用处理
				try
				{
					strSQL = "SELECT ID, MODULEID, BILLID, BILLNO, RECEIVECODE, SENDSTATE,CORPPASS FROM Ciqs_TMP_Fee";
					stmt.setCommandText(strSQL);
					rtst = stmt.execute();
					while (!rtst.getEOF())
					{
						string tmpstr0 = rtst.getField(0).getString();
						if (tmpstr0 == null)
							tmpstr0 = "";
						string tmpstr1 = rtst.getField(1).getString();
						if (tmpstr1 == null)
							tmpstr1 = "";
						string tmpstr2 = rtst.getField(2).getString();
						if (tmpstr2 == null)
							tmpstr2 = "";
						string tmpstr3 = rtst.getField(3).getString();
						if (tmpstr3 == null)
							tmpstr3 = "";
						string tmpstr4 = rtst.getField(4).getString();
						if (tmpstr4 == null)
							tmpstr4 = "";
						string tmpstr5 = rtst.getField(5).getString();
						if (tmpstr5 == null)
							tmpstr5 = "";
						string tmpstr6 = rtst.getField(6).getString();
						if (tmpstr6 == null)
							tmpstr6 = "";
						// Once the flag is raised, the loop stops with iRet 0, so the method
						// returns true without posting the remaining rows.
						if (!bCanSendFeeData)
						{
							// Each row's columns are passed in the order sendFeeData expects:
							// module, password, bill ID, bill number, receive code and send state.
							iRet = sendFeeData(tmpstr1, tmpstr6, tmpstr2, tmpstr3, tmpstr4, tmpstr5);
							// Only a zero result deletes the stored row, matched by its ID. A
							// positive result keeps the row and moves on to the next one.
							if (iRet == 0)
							{
								//成功删除该条记录
								//直接清除临时计费数据
								strSQL = new java.lang.StringBuffer().append("DELETE * FROM Ciqs_TMP_Fee WHERE ID =").append(java.lang.Long.parseLong(tmpstr0)).toString();
								stmt.setCommandText(strSQL);
								stmt.execute();
							}
							else if (iRet < 0)
							{
								// A negative result ends the scan at once, and the method returns
								// false.
								iRet = - 1;
								break;
							}
						}
						else
						{
							iRet = 0;
							break;
						}
						rtst.moveNext();
					}
					rtst.close();
					// Returns true only if the last result was 0. For example, a positive code on
					// the final row gives false even though no error stopped the loop.
					if (iRet == 0)
					{
						return true;
					}
					return false;
				}
				catch (System.Exception e)
				{
					System.Console.WriteLine(e.ToString());
					if (DispForm != null)
						DispForm.showError(- 2, e.Message, "提交计费数据");
					return false;
				}
			}
			return true;
		}
		
		
		/// <summary>
		/// Runs the Java-compatible clone first, which is where the CloneNotSupportedException
		/// declared above can come from, and then returns a shallow copy of this object.
		/// </summary>
		[JavaFlags(4227076)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual new object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		
		/// <summary>
		/// Uses the Java-style object string form instead of the .NET default.
		/// </summary>
		[JavaFlags(4227073)]
		public override string ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}

		/// <summary>
		/// Loads the module's send and receive URLs and the key-auth and sign flags.
		/// </summary>
		public virtual int InitComm()
		{
			// Returns -1 and leaves the URLs and flags unchanged when no parameters could be
			// loaded.
			CommParam param = CommParam.LoadFor(DispForm, true);
			if (param == null)
				return -1;
			strDeclServiceUrl = param.SendUrl;
			strRspServiceUrl = param.ReceiveUrl;
			isSSL = param.KeyAuth;
			isSing = param.IsSign;
			return 0;
		}

		/// <summary>
		/// Returns the negative bill-state code without sending anything, but only in fee mode and
		/// only when the queue has messages.
		/// </summary>
		public virtual int SendData()
		{
			java.util.Vector vecMsg = GetSendList();
			bool bFee = telberix.GlobalParam.getLicense().strSoftwareType.Equals("1");
			if (bFee && vecMsg.size() > 0)
			{
				errCode = queryBillState(CommWebDeclare.DocKinds(vecMsg));
				if (errCode < 0)
					return errCode;
			}
			// The first callback checks each declaration reply. The second posts fee data for each
			// message with send state "1", but only in fee mode.
			return CommWebDeclare.SendAll(DispForm, stmt, vecMsg, strDeclServiceUrl,
				delegate(MsgStruct msg, string reply) { return parseRetXML(reply, msg.EntNo, msg.DocType); },
				delegate(MsgStruct msg) { if (bFee) sendFeeData(CommBill.getModuleID(msg.DocType), "", msg.EntNo, "", "", "1"); });
		}

		public virtual int ReceiveData()
		{
			// Each receipt document received is parsed and stored through parseMsgXMLFile.
			return CommWebDeclare.Receive(DispForm, strRspServiceUrl, parseMsgXMLFile);
		}

		private void SaveServiceSN(string inv_no, string DocType, string strServerSN)
		{
			// Saves the declaration number returned by the server against the bill number and
			// document type.
			CommBill.SaveDeclNo(stmt, inv_no, DocType, strServerSN);
		}

		private bool updateRspTable(string DECL_NO, string RECEIPT_CODES, string RECEIPT_DATE, string DECL_GET_NO, string RECEIPT_DETAILS)
		{
			// Writes one receipt through the shared Command and reports whether the write
			// succeeded.
			return CommBill.SaveReceipt(stmt, DECL_NO, RECEIPT_CODES, RECEIPT_DATE, DECL_GET_NO, RECEIPT_DETAILS);
		}

		private string BalanceAlert(string strBalance)
		{
			// Builds the balance text appended to bill-state errors.
			return CommWebDeclare.BalanceAlert(strBalance);
		}
	}
}
