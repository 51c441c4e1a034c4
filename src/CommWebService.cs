/*
 * Sends queued customs declarations to a web service, stores the returned declaration numbers and
 * receipts, and reports per-bill fees to a separate fee service. InitComm must run first, because
 * it sets the service URLs and the signing flag that GetSendList reads. SendData reads
 * COMM_INFOSMTPPOP3, checks the batch with the fee service, and hands each message to
 * CommWebDeclare with parseRetXML as reply handler; ReceiveData feeds receipts to parseMsgXMLFile.
 * All database work shares one command object, and bCanSendFeeData decides whether fee records are
 * posted or queued in Ciqs_TMP_Fee for scanTableTempFee to resend.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using telberix.webservice.WebReference;

namespace telberix
{
	public partial class CommWebService : CommInterface
	{

		/// <summary>
		/// Shared result code: queryBillState and sendFeeData set and return it, and sendFeeData's
		/// successful service path leaves it as it was.
		/// </summary>
		public int errCode = 0; //错误代码
		public string errDetail;
		/// <summary>
		/// Number of receipts stored by the last parseMsgXMLFile call, kept as text.
		/// </summary>
		public string strRspCount = "";
		public CommWebService(DlgCommInfo DispForm)
		{
			this.DispForm = DispForm;
			// One command object on the shared connection serves every query here, so each method
			// sets its text again right before executing.
			stmt = new com.ms.wfc.data.Command();
			stmt.setActiveConnection(ClsDataBaseCheck.getConn());
			ediHeader = new CommEDIHeader();
			// Read once here; enables the extra module15 fee record in sendFeeData.
			bmodule15 = GlobalFunc.getSwitchState("module10", "USEMODULE15", false);
			MidAlert = "3";
			AfterAlert = "4";
		}

		public virtual bool bGetSendTypeState()
		{
			return bCanSendFeeData;
		} //bGetSendTypeState

		public virtual int ClearComm()
		{
			return 0;
		} //ClearComm

		public bool bSendTmpFeeFinish = true;

		public string strRspServiceUrl;
		public string strDeclServiceUrl;
		public string isSSL;
		/// <summary>
		/// Set by InitComm; "1" makes GetSendList sign each message before encoding it.
		/// </summary>
		public string isSing;
		private DlgCommInfo DispForm;

		public virtual string Get_strRspCount()
		{
			return strRspCount.ToString();
		} //Get_strRspCount

		private com.ms.wfc.data.Command stmt;  //Command object
		private com.ms.wfc.data.Recordset rtst; //Recordset object
		/// <summary>
		/// Kept apart from rtst so scanTableTempFee's outer scan stays open while the sendFeeData
		/// calls inside it reuse rtst.
		/// </summary>
		private com.ms.wfc.data.Recordset rtst2; //Recordset object
		private CommEDIHeader ediHeader;
		private string OrgCode = "";
		private string strServerName;
		private System.Security.Cryptography.X509Certificates.X509Certificate cert;
		private string strCertSerialNo;
		private System.Diagnostics.EventLog eventLog;
		private bool bmodule15;
		private string MidAlert;
		private string AfterAlert;
		private string MessageData;
		private string Operater;
		private string DocType;
		private string BusinessID;
		private string Password;

		/// <summary>
		/// Builds one MsgStruct per row of COMM_INFOSMTPPOP3, reading nulls as empty strings; no
		/// rows are removed here.
		/// </summary>
		private java.util.Vector GetSendList()
		{
			string sSql = "";
			java.util.Vector v = new java.util.Vector();

			sSql = "SELECT BUSINESSID,X_APRF,X_SNRF,X_SenderUID,SendContent FROM COMM_INFOSMTPPOP3";
			stmt.setCommandText(sSql);
			rtst = stmt.execute();

			while (!rtst.getEOF())
			{
				string strSeqNo = rtst.getField(0).getString();
				if (strSeqNo == null) strSeqNo = "";
				string strDocType = rtst.getField(1).getString();
				if (strDocType == null) strDocType = "";
				string strEntNo = rtst.getField(2).getString();
				if (strEntNo == null) strEntNo = "";
				string strSenderUid = rtst.getField(3).getString();
				if (strSenderUid == null) strSenderUid = "";

				MsgStruct m = new MsgStruct(); //Storing current messages
				m.DocType = strDocType;
				m.EntNo = strEntNo;

				string strMessage = rtst.getField("SENDCONTENT").getString();
				if (strMessage == null) strMessage = "";

				// Equals is called on isSing, so InitComm must have set it before this runs.
				if (isSing.Equals("1"))
				{
					Telnoto.Security.CryptographyHelper ch = new Telnoto.Security.CryptographyHelper();
					// Content holding an XML declaration is signed as XML, anything else as EDI.
					if (strMessage.IndexOf("xml version=") >= 0)
					{
						strMessage = ch.SignXML(strMessage);
					}
					else
					{
						strMessage = ch.SignEDI(strMessage);
					}
				}

				// The text is turned into bytes with the system's default code page, then into
				// Base64.
				m.strXml = Convert.ToBase64String(Encoding.Default.GetBytes(strMessage));
				// SeqNo joins sender UID, a type letter and EntNo: sender U01, CHECK_OUT and entry
				// 123 give U01E123. Any other document type leaves SeqNo null.
				if (strDocType.Equals("CHECK_IN"))
					m.SeqNo = strSenderUid + "I" + strEntNo;
				if (strDocType.Equals("CHECK_OUT"))
					m.SeqNo = strSenderUid + "E" + strEntNo;
				if (strDocType.Equals("CHECK_PACK"))
					m.SeqNo = strSenderUid + "P" + strEntNo;

				v.addElement(m);
				rtst.moveNext();
			}
			rtst.close();

			return v;
		} //GetSendList

		private int UpdateDocStuts(string STR_APL_NO, string RspDesc)
		{
			return 0;
		} //UpdateDocStuts

		/// <summary>
		/// Returns the text between the last '(' and the last ')': "Port (110)" gives "110". With
		/// no '(' the start is -1, so everything up to ')' is returned; with no ')' the length is
		/// negative and Substring throws.
		/// </summary>
		public virtual string GetCode(string strItem)
		{
			int nEnd;
			int nStart = strItem.LastIndexOf("(");
			nEnd = strItem.LastIndexOf(")"); // 获取code
			return strItem.Substring(nStart + 1, nEnd - (nStart + 1));
		} //GetCode

		/// <summary>
		/// Reads a DECLARE_RESULT reply: RESULT_CODE "0" stores DECL_NO_RETURN for the bill through
		/// SaveServiceSN and returns true; any other code is shown with its number, or -1 when it
		/// is not an integer, and false is returned. strServiceDN receives the number even when the
		/// result fails.
		/// </summary>
		public virtual bool parseRetXML(string xmlStr, string inv_no, string DocType, CServerSN strServiceDN)
		{
			string result = "";
			string detail = "";
			XmlDocument doc = new XmlDocument();
			// With no resolver, external DTDs and entities named in the reply are not fetched.
			doc.XmlResolver = null;
			doc.LoadXml(xmlStr);
			XmlNode root = doc.SelectSingleNode("DECLARE_RESULT");
			// An empty root leaves result as "", which fails the "0" test and is shown as -1.
			if (root.ChildNodes.Count > 0)
			{
				// A root with children must carry all three elements; a missing one makes
				// SelectSingleNode return null and InnerText throws.
				result = root.SelectSingleNode("RESULT_CODE").InnerText;
				detail = root.SelectSingleNode("DETAIL").InnerText;
				strServiceDN.ServerSN = root.SelectSingleNode("DECL_NO_RETURN").InnerText;
			}
			if (result.Equals("0"))
			{
				SaveServiceSN(inv_no, DocType, strServiceDN.ServerSN);
				return true;
			}
			else
			{
				int nCode;
				if (DispForm != null)
				{
					DispForm.showError(int.TryParse(result, out nCode) ? nCode : -1, detail, "发送数据");
				}
				return false;
			}

		} //parseRetXML

		/// <summary>
		/// Walks the children of RECEIPTS. Only children that have a DECL_NO are treated as
		/// receipts; the SN child and others are skipped. Each receipt must carry all six fields.
		/// strRspCount ends up as the number of rows updated successfully. The result is false if
		/// an update failed.
		/// </summary>
		public virtual bool parseMsgXMLFile(string xmlStr)
		{
			string type = "";
			string result = "";
			string id = "";
			string date = "";
			string no = "";
			string info = "";
			string currnum = "";
			bool blnRet = true;
			int i = 0;

			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(xmlStr);
			XmlNode root = doc.SelectSingleNode("RECEIPTS");
			// A RECEIPTS element without SN makes this throw before any receipt is stored.
			currnum = root.SelectSingleNode("SN").InnerText;

			for (int j = 0; j < root.ChildNodes.Count; j++)
			{
				XmlNode listchild = root.ChildNodes.Item(j);
				if (listchild.SelectSingleNode("DECL_NO") != null)
				{
					id = listchild.SelectSingleNode("DECL_NO").InnerText;
					type = listchild.SelectSingleNode("RSP_NO").InnerText;
					result = listchild.SelectSingleNode("RECEIPT_CODES").InnerText;
					date = listchild.SelectSingleNode("RECEIPT_DATE").InnerText;
					no = listchild.SelectSingleNode("DECL_GET_NO").InnerText;
					info = listchild.SelectSingleNode("RECEIPT_DETAILS").InnerText;
					// A failed update only clears the return flag; later receipts are still stored
					// and counted.
					if (!updateRspTable(id, result, date, no, info))
					{
						blnRet = false;
					}
					else
						i++;
				}
			}
			// Example: three receipts with one failed update give "2" and a false result.
			strRspCount = i + "";
			if (DispForm != null)
			{
				DispForm.showMessage("正在清除已收回执！");
			}
			return blnRet;
		} //parseMsgXML

		//验证license和过期提示
		public virtual void AlertMessage(string AlertType)
		{
			string strDesc = "";
			// The alert is shown only when the switch is "1", the alert state is not "0" and
			// AlertType equals that state; software type "0" adds the service end date, any other
			// type the balance.
			if (GlobalParam.LicenseInfo.strAlertSwith.Equals("1") && !GlobalParam.LicenseInfo.strAlertState.Equals("0"))
			{
				strDesc = strDesc + "   " + GlobalParam.LicenseInfo.strAlertDesc;
				if (GlobalParam.LicenseInfo.strSoftwareType.Equals("0"))
					strDesc = strDesc + "   服务到期日：" + GlobalParam.LicenseInfo.strServiceDate;
				else
					strDesc = strDesc + "   余额：" + GlobalParam.LicenseInfo.strBalance;
				if (AlertType.Equals(GlobalParam.LicenseInfo.strAlertState))
					MessageBox.Show(null, strDesc, "提示信息", MessageBoxButtons.OK);
			}

		}

		//增加计费服务器连接失败时计数器无法计数的解决方案

		private void SetbCanSendFeeData()
		{
			// Sets the flag when balance, or balance plus credit, is above zero: balance -20 with
			// credit 50 gives 30 and sets it, with credit 10 gives -10 and leaves it. An empty
			// balance skips the check, and the flag is never reset here.
			string strBalance = GlobalParam.getLicense().strBalance;
			if (!strBalance.Equals(""))
			{
				double dblBalance = java.lang.Double.parseDouble(strBalance);
				if (dblBalance > 0)
					bCanSendFeeData = true;
				else
				{
					string strCredit = GlobalParam.getLicense().strCredit;
					dblBalance = dblBalance + java.lang.Double.parseDouble(strCredit);
					if (dblBalance > 0)
						bCanSendFeeData = true;
				}
			}
		}
		//SetbCanSendFeeData

		public virtual int queryBillState(java.util.Vector vectDocKind)
		{

			// Counts the batch per document type and asks the fee service whether those bills may
			// go; other document types are not counted.
			int iCountDocKindOut = 0;
			int iCountDocKindIn = 0;
			int iCountDocKindPack = 0;
			for (int i = 0; i < vectDocKind.size(); i++)
			{
				string strDocKind = (string)vectDocKind.elementAt(i);
				if (strDocKind.Equals("CHECK_OUT"))
					iCountDocKindOut++;
				else if (strDocKind.Equals("CHECK_IN"))
					iCountDocKindIn++;
				else if (strDocKind.Equals("CHECK_PACK"))
					iCountDocKindPack++;

			}

			string strCorpCode = GlobalParam.getLicense().strCorpCode.ToString();
			string strRegFile = GlobalFunc.getPrivateProfilestring("RegInfo", "PassWord_Valid", GlobalParam.strRegFile);

			// Example: two CHECK_OUT and one CHECK_IN give "module10:2;module11:1;".
			string strBillKinds = "";
			if (iCountDocKindOut > 0)
				strBillKinds = strBillKinds + "module10" + ":" + iCountDocKindOut + ";";
			if (iCountDocKindIn > 0)
				strBillKinds = strBillKinds + "module11" + ":" + iCountDocKindIn + ";";
			if (iCountDocKindPack > 0)
				strBillKinds = strBillKinds + "module12" + ":" + iCountDocKindPack + ";";
			try
			{
				RemoteDataControlService remoteService = new RemoteDataControlService();
				remoteService.Url = GlobalParam.strFeeServiceUrl;
				remoteService.Timeout = GlobalParam.iWebServiceTimeOut;

				string strMessages = remoteService.getBillState(strCorpCode, strRegFile, strBillKinds);
				// The reply is split on ';' into code, remaining balance and message text.
				string[] parts = strMessages.Split(';');
				errCode = Convert.ToInt32(parts[0]);
				// A reply not starting with "0" is shown with the balance warning; SendData stops
				// only on a negative code, so a positive one still lets the batch go.
				if (!strMessages.StartsWith("0"))
				{
					errDetail = "\n剩余余额：" + parts[1] + "\n提示信息：" + parts[2];
					errDetail = errDetail + "\r\n" + BalanceAlert(parts[1]);
					if (DispForm != null)
					{
						DispForm.showError(errCode, errDetail, "访问计费服务器");
					}
					return errCode;
				}

				return errCode;
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.ToString());
				// A failure to reach or parse the service gives -1005, which stops SendData,
				// unless balance plus credit allows sending; then 1004, being positive, lets the
				// batch continue.
				errCode = -1005;

				if (!bCanSendFeeData)
					SetbCanSendFeeData();
				if (bCanSendFeeData)
					errCode = 1004;
				return errCode;
			}
		} //queryBillState

		/// <summary>
		/// Posts one bill to the fee service or queues it in Ciqs_TMP_Fee. A blank org code is
		/// looked up from the bill, and an empty password argument means the registration-file
		/// password.
		/// </summary>
		public virtual int sendFeeData(string strModuleId, string strCORPPASS, string strBillId, string strBillNo, string strReceiveCode, string strSendState, string strMail, string strOrgCode, string strAplname, string strReg_no, string strApldate, string strContractno, string strTemp1, string strTemp2)
		{
			if (strOrgCode.Trim().Equals(""))
				strOrgCode = GetOrgCode(strModuleId, strBillId);

			string strCorpCode = GlobalParam.getLicense().strCorpCode.ToString();
			string strRegFile = "";
			if (strCORPPASS.Equals(""))
				strRegFile = GlobalFunc.getPrivateProfilestring("RegInfo", "PassWord_Valid", GlobalParam.strRegFile);
			else
				strRegFile = strCORPPASS; //否则直接读取strCORPPASS参数。
			bool complete = true;
			string strMessages = null;
			try
			{
				// While the flag is false the service is called directly; once it is true every
				// record is queued instead.
				if (!bCanSendFeeData)
				{
					RemoteDataControlService remoteService = new RemoteDataControlService();
					remoteService.Url = GlobalParam.strFeeServiceUrl;
					remoteService.Timeout = GlobalParam.iWebServiceTimeOut;
					strMessages = remoteService.postBillDatav2(strCorpCode, strRegFile, strModuleId, strBillId, strBillNo, strReceiveCode, strSendState, strMail, strOrgCode, strAplname, strReg_no, strApldate, strContractno);
					if (!strMessages.StartsWith("0"))
					{
						// A reply naming the password is retried once with the registration-file
						// password.
						if (strMessages.IndexOf("密码") > 0)
						{
							strRegFile = GlobalFunc.getPrivateProfilestring("RegInfo", "PassWord_Valid", GlobalParam.strRegFile);
							strMessages = remoteService.postBillDatav2(strCorpCode, strRegFile, strModuleId, strBillId, strBillNo, strReceiveCode, strSendState, strMail, strOrgCode, strAplname, strReg_no, strApldate, strContractno);
						}
						if (!strMessages.StartsWith("0"))
						{
							complete = false;
							// The error is split at its first ';': "-3;bad data" gives errCode -3
							// and detail "bad data". Without ';' Substring throws, and the catch
							// handles it like a failed call.
							int index = strMessages.IndexOf(";", 0);
							string strTemp = strMessages.Substring(0, index - 0);
							errCode = Convert.ToInt32(strTemp);
							errDetail = strMessages.Substring(index + 1);
							if (DispForm != null)
							{
								DispForm.showError(errCode, errDetail, "提交计费数据");
								// The finally block still runs and queues the bill, because
								// complete is false.
								return -1004;
							}
						}
					}

					// With the switch on, a module10 bill that also exists in ciq_out_apl is
					// billed a second time under module15.
					if (bmodule15 && strModuleId.Equals("module10") && bCanSendToModue15(strBillId)) //判断是否发送出申报单15
					{
						strMessages = remoteService.postBillDatav2(strCorpCode, strRegFile, "module15", strBillId, strBillNo, strReceiveCode, strSendState, strMail, strOrgCode, strAplname, strReg_no, strApldate, strContractno);
						if (!strMessages.StartsWith("0"))
						{
							complete = false;
							int index = strMessages.IndexOf(";", 0);
							string strTemp = strMessages.Substring(0, index - 0);
							errCode = Convert.ToInt32(strTemp);
							errDetail = strMessages.Substring(index + 1);
							if (DispForm != null)
							{
								DispForm.showError(errCode, errDetail, "提交计费数据");
								return -1004;
							}
						}
					}
				}
				else
				{
					// With the flag set the row is queued directly and 1002 returned; complete
					// stays true, so finally adds no second row.
					StringBuilder sb = new StringBuilder();
					sb.Append("INSERT INTO Ciqs_TMP_Fee ")
					.Append("(CORPCODE, CORPPASS, MODULEID, BILLID, BILLNO, RECEIVECODE, SENDSTATE,MAILADDRESS,ORGCODE,aplname,reg_no,apldate,contractno,temp1,temp2) ")
					.Append("VALUES('").Append(GlobalFunc.getSqlString(strCorpCode)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strRegFile)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strModuleId)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strBillId)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strBillNo)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strReceiveCode)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strSendState)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strMail)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strOrgCode)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strAplname)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strReg_no)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strApldate)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strContractno)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strTemp1)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strTemp2)).Append("')");
					stmt.setCommandText(sb.ToString());
					stmt.execute();
					errCode = 1002;
				}
				// On success the service path leaves errCode unchanged, so the caller sees
				// whatever value it held before.
				return errCode;
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.ToString());
				complete = false;
				// Any exception, including a failed insert, queues the bill in finally; 1003 is
				// returned only if balance plus credit allows sending, otherwise errCode keeps its
				// earlier value.
				if (!bCanSendFeeData)
					SetbCanSendFeeData();
				if (bCanSendFeeData)
					errCode = 1003;

			}
			finally
			{
				// Runs after every return above, so a failed service call always leaves a row for
				// scanTableTempFee to resend.
				if (!complete)
				{
					if (strBillNo.Equals("")) strBillNo = null;
					if (strReceiveCode.Equals("")) strReceiveCode = null;
					StringBuilder sb = new StringBuilder();
					sb.Append("INSERT INTO Ciqs_TMP_Fee ")
					.Append("(CORPCODE, CORPPASS, MODULEID, BILLID, BILLNO, RECEIVECODE, SENDSTATE,MAILADDRESS,ORGCODE,aplname,reg_no,apldate,contractno,temp1,temp2) ")
					.Append("VALUES('").Append(GlobalFunc.getSqlString(strCorpCode)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strRegFile)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strModuleId)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strBillId)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strBillNo)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strReceiveCode)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strSendState)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strMail)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strOrgCode)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strAplname)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strReg_no)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strApldate)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strContractno)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strTemp1)).Append("',")
					.Append("'").Append(GlobalFunc.getSqlString(strTemp2)).Append("')");
					stmt.setCommandText(sb.ToString());
					stmt.execute();
				}
			}
			return errCode;
		} //sendFeeData

		/// <summary>
		/// When true, fee records are queued in Ciqs_TMP_Fee instead of posted and scanTableTempFee
		/// stops resending; SetbCanSendFeeData sets it, and only to true.
		/// </summary>
		private bool bCanSendFeeData = false;

		/// <summary>
		/// True when ciq_out_apl holds at least one row with this invoice number; a failed query
		/// gives false.
		/// </summary>
		private bool bCanSendToModue15(string strSeqNo)
		{
			bool bRet = false;
			string strSql = "";
			strSql = "select count(*) from ciq_out_apl where Inv_no ='" + GlobalFunc.getSqlString(strSeqNo) + "'";
			try
			{
				stmt.setCommandText(strSql);
				rtst = stmt.execute();
				if (!rtst.getEOF())
				{
					string strTemp = rtst.getField(0).getString();
					if (strTemp.Equals("0"))
						bRet = false;
					else
						bRet = true;
				}
				rtst.close();
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.StackTrace);
			}
			return bRet;
		} //bCanSendToModue15

		/// <summary>
		/// Filled by GetOrgCode from the bill's matching row.
		/// </summary>
		private string strAplname;
		private string strReg_no;
		private string strApldate;
		private string strContractno;

		/// <summary>
		/// Returns the inspection org code from the table for the bill's module and fills
		/// strAplname, strReg_no, strApldate and strContractno from the same row. Blank arguments
		/// return "" without a query; with several rows the last one wins, and errors give "".
		/// </summary>
		private string GetOrgCode(string strModuleID, string strBillId)
		{
			if (strBillId.Trim().Equals("") || strModuleID.Trim().Equals(""))
				return "";

			//根据模块类型确定表名
			string strTabName = "";
			if (strModuleID.Trim().Equals("module10"))
				strTabName = "Ciq_Out_Apl";
			else if (strModuleID.Trim().Equals("module11"))
				strTabName = "Ciq_In_Apl";
			else if (strModuleID.Trim().Equals("module12"))
				strTabName = "Ciq_Pack_Apl";
			string strResult = "";
			try
			{
				// The third column joins registration number, consignor code and consignee code
				// with '|'.
				string sSql = "select Check_org_code,Apl_name,Reg_no +'|'+consignor_code+'|'+consignee_code ,Apl_date,Contract_no from "
				+ strTabName + " where Inv_no ='" + GlobalFunc.getSqlString(strBillId) + "'";

				stmt.setCommandText(sSql);
				rtst = stmt.execute();
				while (!rtst.getEOF())
				{
					strResult = rtst.getField(0).getString();
					if (strResult == null) strResult = "";
					strAplname = rtst.getField(1).getString();
					if (strAplname == null) strAplname = "";
					strReg_no = rtst.getField(2).getString();
					if (strReg_no == null) strReg_no = "";
					strApldate = rtst.getField(3).getString();
					if (strApldate == null) strApldate = "";
					strContractno = rtst.getField(4).getString();
					if (strContractno == null) strContractno = "";
					rtst.moveNext();
				}
				rtst.close();
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.StackTrace);
			}

			return strResult;
		} //GetOrgCode

		//get mail address
		private string GetOrgMail(string strOrgCode)
		{
			// Returns the org's declaration mail, the last row's if several match, or "" when none
			// is found or the query fails.
			string strResult = "";
			string sSql = "select Decl_Mail from CiqS_T_Org_Info where Org_Code ='" + GlobalFunc.getSqlString(strOrgCode) + "'";
			try
			{
				stmt.setCommandText(sSql);
				rtst = stmt.execute();
				while (!rtst.getEOF())
				{
					strResult = rtst.getField(0).getString();
					if (strResult == null) strResult = "";
					rtst.moveNext();
				}
				rtst.close();
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.StackTrace);
			}

			return strResult;
		} //GetOrgMail

		/// <summary>
		/// Resends queued fee rows only for software type "1"; other types return true at once.
		/// True means the queue was drained, was empty, or was left alone because the flag is set.
		/// </summary>
		public virtual bool scanTableTempFee()
		{
			string strSql;
			int iRe = 0;

			if ((GlobalParam.getLicense().strSoftwareType.ToString()).Equals("1"))
			{
				try
				{

					strSql = "SELECT ID, MODULEID, BILLID, BILLNO, RECEIVECODE, SENDSTATE,MAILADDRESS,ORGCODE,CORPPASS,aplname,reg_no,apldate,contractno,temp1,temp2 "
					+ "FROM Ciqs_TMP_Fee";
					stmt.setCommandText(strSql);
					// A separate recordset keeps this scan open while sendFeeData resets stmt and
					// uses rtst for each row.
					rtst2 = stmt.execute();
					while (!rtst2.getEOF())
					{
						string id = rtst2.getField(0).getString();
						if (id == null) id = "";
						string strModuleId = rtst2.getField(1).getString();
						if (strModuleId == null) strModuleId = "";
						string strBillId = rtst2.getField(2).getString();
						if (strBillId == null) strBillId = "";
						string strBillNo = rtst2.getField(3).getString();
						if (strBillNo == null) strBillNo = "";
						string strReceiveCode = rtst2.getField(4).getString();
						if (strReceiveCode == null) strReceiveCode = "";
						string strSendState = rtst2.getField(5).getString();
						if (strSendState == null) strSendState = "";
						string strMail = rtst2.getField(6).getString();
						if (strMail == null) strMail = "";
						string strOrgCode = rtst2.getField(7).getString();
						if (strOrgCode == null) strOrgCode = "";
						string strCorppass = rtst2.getField(8).getString();
						if (strCorppass == null) strCorppass = "";
						string straplname = rtst2.getField(9).getString();
						if (straplname == null) straplname = "";
						string strreg_no = rtst2.getField(10).getString();
						if (strreg_no == null) strreg_no = "";
						string strapldate = rtst2.getField(11).getString();
						if (strapldate == null) strapldate = "";
						string strcontractno = rtst2.getField(12).getString();
						if (strcontractno == null) strcontractno = "";
						string strtemp1 = rtst2.getField(13).getString();
						if (strtemp1 == null) strtemp1 = "";
						string strtemp2 = rtst2.getField(14).getString();
						if (strtemp2 == null) strtemp2 = "";
						if (!bCanSendFeeData)
						{
							iRe = sendFeeData(strModuleId, strCorppass, strBillId, strBillNo, strReceiveCode, strSendState, strMail, strOrgCode, straplname, strreg_no, strapldate, strcontractno, strtemp1, strtemp2);
							// 0 deletes the row, a negative result stops the scan with -1006, a
							// positive one keeps the row and moves on. Example: row A gives 0 and
							// is deleted, row B gives -3, so the scan stops and false is returned.
							if (iRe == 0)
							{
								strSql = "DELETE * FROM Ciqs_TMP_Fee WHERE ID =" + id;
								stmt.setCommandText(strSql);
								stmt.execute();
							}
							else if (iRe < 0)
							{
								iRe = -1006; // 服务器连接失败！
								break;
							}
						}
						else
						{
							// With the flag set the service is not tried; the queue is kept and
							// the scan reports success.
							iRe = 0;
							break;
						}
						rtst2.moveNext();
					}
					rtst2.close();
					// A positive result from the last row sent also returns false.
					if (iRe == 0) //services OK
						return true;
					else //services abnormal
						return false;
				}
				catch (Exception e)
				{
					System.Console.WriteLine(e.ToString());
					if (DispForm != null)
						DispForm.showError(-2, e.Message, "提交计费数据");
					return false;
				}
			}
			else
				return true;
		} //scanTableTempFee


		/// <summary>
		/// Loads the module's send and receive URLs and the key-auth and sign flags.
		/// </summary>
		public virtual int InitComm()
		{
			// SendData and ReceiveData read the values set here, so this must succeed before them.
			CommParam param = CommParam.LoadFor(DispForm, true);
			if (param == null)
				return -1;
			strDeclServiceUrl = param.SendUrl;
			strRspServiceUrl = param.ReceiveUrl;
			isSSL = param.KeyAuth;
			isSing = param.IsSign;
			return 0;
		}

		public virtual int SendData()
		{
			// For fee software a non-empty batch is first checked with the fee service; only a
			// negative code stops it.
			java.util.Vector vecMsg = GetSendList();
			bool bFee = GlobalParam.getLicense().strSoftwareType.Equals("1");
			if (bFee && vecMsg.size() > 0)
			{
				errCode = queryBillState(CommWebDeclare.DocKinds(vecMsg));
				if (errCode < 0)
					return errCode;
			}
			// Each reply goes to parseRetXML with a fresh CServerSN and the message's EntNo as
			// bill number; for fee software the second callback posts a fee record with send state
			// "1".
			return CommWebDeclare.SendAll(DispForm, stmt, vecMsg, strDeclServiceUrl,
				delegate(MsgStruct msg, string reply) { return parseRetXML(reply, msg.EntNo, msg.DocType, new CServerSN()); },
				delegate(MsgStruct msg) { if (bFee) sendFeeData(CommBill.getModuleID(msg.DocType), "", msg.EntNo, "", "", "1", "", "", "", "", "", "", "", ""); });
		}

		public virtual int ReceiveData()
		{
			// Each receipt document received is handed to parseMsgXMLFile.
			return CommWebDeclare.Receive(DispForm, strRspServiceUrl, parseMsgXMLFile);
		}

		private void SaveServiceSN(string inv_no, string DocType, string strServerSN)
		{
			// Writes through the shared command object.
			CommBill.SaveDeclNo(stmt, inv_no, DocType, strServerSN);
		}

		private bool updateRspTable(string DECL_NO, string RECEIPT_CODES, string RECEIPT_DATE, string DECL_GET_NO, string RECEIPT_DETAILS)
		{
			return CommBill.SaveReceipt(stmt, DECL_NO, RECEIPT_CODES, RECEIPT_DATE, DECL_GET_NO, RECEIPT_DETAILS);
		}

		private string BalanceAlert(string strBalance)
		{
			return CommWebDeclare.BalanceAlert(strBalance);
		}
	} //CommWebService
}
