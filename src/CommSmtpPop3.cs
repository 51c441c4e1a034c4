using System;
using telberix.webservice.WebReference;

namespace telberix
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;telberix/CommInterface;")]
	public partial class CommSmtpPop3:CommInterface
	{
		/*********************** 公共变量 ****************************/
		// 错误码
		public  int errCode = 0;
		
		
		// 错误详情
		public  System.String errDetail = "";
		
		
		// 发回执邮件数
		public  System.String strRspCount = "";
		
		public  bool bSendTmpFeeFinish = false;
		private bool bmodule15 = false;
		
		
		                    public   System.String isKeyAuth = null;
		
		
		                    public   System.String isSing = null;
		
		
		
		/************************ 私有变量 ****************************/
		
		// Smtp 服务器IP
		private  System.String strSmtpIp = "";
		
		
		// Smtp 端口号
		private  int nSmtpPort = 25;
		
		
		// Pop3 服务器IP
		private  System.String strPop3Ip = "";
		
		
		// Pop3 端口号
		private  int nPop3Port = 110;
		
		
		// 用户名
		private  System.String strUser = "";
		
		
		// 用户口令
		private  System.String strPass = "";
		
		
		// 超时限值
		private  int nTimeOut = 40;
		
		
		// ESTP,扩展SMTP
		private  bool bEstp = false;
		
		
		// APOP认证标志
		private  bool bApop = false;
		
		
		// 加密标志
		private  bool bEncry = false;
		
		
		// 签名标志
		private  bool bSign = false;
		
		
		// Smtp SSL 协议标记
		private  bool bSmtpSSL = false;
		
		
		// Pop3 SSL 协议标记
		private  bool bPop3SSL = false;
		
		
		// 发送数据界面
		private  DlgCommInfo DispForm = null;
		
		
		// ADO 数据操作对象
		private  com.ms.wfc.data.Command stmt = null;
		
		
		// ADO 记录集对象
		private  com.ms.wfc.data.Recordset rtst = null;
		private  com.ms.wfc.data.Recordset rtst2 = null;
		
		
		// 邮件头处理类
		private  CommEDIHeader ediHeader = null;
		
		
		// BASE64 编码
		private  CommBASE64Encoder basEncoder = null;
		
		
		// BASE64 解码
		private  CommBASE64Decoder basDecoder = null;
		
		
		// 解析对象
		private  System.Xml.XmlDocument domDoc = null;
		
		
		// 邮件数据暂停目录
		private  System.String strTempDir = new System.Text.StringBuilder().Append(GlobalParam.getCurrentDir()).Append("\\module10\\temp").ToString();
		
		
		private  System.String MidAlert = "3";
		private  System.String AfterAlert = "4";
		private  bool bCanSendFeeData = false; // 不能通信标志
		private  System.String strAplname = "";
		private  System.String strReg_no = "";
		private  System.String strApldate = "";
		private  System.String strContractno = "";
		
		
		private  System.String strRualFile = new System.Text.StringBuilder().Append(GlobalParam.getCurrentDir()).Append("\\telberix.rual.dll").ToString();
		
		
		private  System.String[] strRual;
		
		
		private  System.String MessageData;
		private  System.String Operater;
		private  System.String DocType;
		private  System.String BusinessID;
		private  System.String Password;
		
		
		/************************* 公共方法 *******************************/
		
		
		/// <summary>
		/// 构造函数
		/// </summary>
		public CommSmtpPop3(DlgCommInfo DispForm)
		{
			this.DispForm = DispForm;
			
			stmt = new com.ms.wfc.data.Command();
			stmt.setActiveConnection(ClsDataBaseCheck.getConn());
			
			ediHeader = new CommEDIHeader();
			
			basEncoder = new CommBASE64Encoder();
			
			basDecoder = new CommBASE64Decoder();
			
			domDoc = new System.Xml.XmlDocument();

			bmodule15 = GlobalFunc.getSwitchState("module10", "USEMODULE15", false);
			
			MidAlert = "3";
			AfterAlert = "4";
		}
		
		
		/*************************************************************
		function:	清空当前邮箱
		param:		无
		return:		0  pop3协议调用成功
		-1  smtp协议调用失败
		*************************************************************/
		public virtual int  ClearComm()
		{
			return 0;
		} //~ End of ClearComm()
		
		
		public virtual bool  bGetSendTypeState()
		{
			return bCanSendFeeData;
		}
		
		
		/*************************************************************
		function:	从当前邮箱接收数据
		param:		无
		return:		0  pop3协议调用成功
		-1 pop3协议调用失败
		*************************************************************/
		public virtual int  ReceiveData()
		{
            // Billing runs only for software type "1"; any other type marks the queued fee records
            // as finished so this block is skipped on later calls.
            if (com.ms.vjsharp.lang.StringImpl.equals(GlobalParam.getLicense().strSoftwareType, "1"))
            {
                // With ALLOWSENDBILL on, payment goes through ClsPayReceive, and the queued
                // Ciqs_TMP_Fee table is not flushed here.
                if (GlobalFunc.getSwitchState("telberix", "ALLOWSENDBILL", false))
                {
                    telberix.net.ClsPayReceive.getInstance().Pay();
                }
                else if (!bSendTmpFeeFinish)
                {
                    if (DispForm != null)
                        DispForm.showMessage("正在连接计费服务器");
                    // If the fee queue cannot be flushed, receiving stops with -1 before any POP3
                    // login, so no receipt mail is fetched.
                    if (!scanTableTempFee())
                        return - 1;
                    bSendTmpFeeFinish = true;
                }
            }
            else
            {
                bSendTmpFeeFinish = true;
            }
			
			
			if (DispForm != null)
			{
				DispForm.showMessage("\r\n");
				DispForm.showMessage("开始接收回执信息");
			}
			
			// 创建CommPop3对象
			CommPop3 comPop3 = new CommPop3(strPop3Ip, nPop3Port, strUser, strPass, nTimeOut, bApop, bPop3SSL, isKeyAuth);
			
			// 登录接收服务器
			if (DispForm != null)
				DispForm.showMessage(new System.Text.StringBuilder().Append("登录接收服务器").Append(strPop3Ip).ToString());
			
			if (DispForm != null)
				DispForm.setProgress(0);
			
			// Every failure path from here on calls MailSignOff before returning, so the POP3
			// session is never left open on an early exit.
			errCode = comPop3.MailSignOn();
			
			if (errCode != 0)
			{
				if (DispForm != null)
					DispForm.showError(errCode, comPop3.errDetail, "登录接收服务器");
				comPop3.MailSignOff();
				return errCode;
			}
			
			
			// 下载邮箱列表
			
			if (DispForm != null)
				DispForm.showMessage("接收邮件列表");
			
			errCode = DownloadList(comPop3);
			
			if (errCode != 0)
			{
				if (DispForm != null)
					DispForm.showError(errCode, comPop3.errDetail, "下载邮件列表");
				comPop3.MailSignOff();
				return errCode;
			}
			
			
			// 下载邮件数据
			
			if (DispForm != null)
				DispForm.showMessage("下载邮件数据");
			
			errCode = DownloadData(comPop3);
			
			if (errCode != 0)
			{
				if (DispForm != null)
					DispForm.showError(errCode, comPop3.errDetail, "下载邮件数据");
				comPop3.MailSignOff();
				return errCode;
			}
			
			
			// 处理接收列表，删除重复数据
			
			if (DispForm != null)
				DispForm.showMessage("整理邮箱数据");
			
			errCode = HandleRecvList(comPop3);
			
			if (errCode != 0)
			{
				// Unlike the other steps, this path signs off first and then shows this object's
				// errDetail instead of comPop3.errDetail.
				comPop3.MailSignOff();
				if (DispForm != null)
					DispForm.showError(errCode, errDetail, "整理邮箱数据");
				return errCode;
			}
			
			if (DispForm != null)
				DispForm.showMessage(new System.Text.StringBuilder().Append("注销接收服务器").Append(strPop3Ip).ToString());
			
			// The session is closed before ClearRecvList and HandleRecvData, so local processing
			// runs without holding the mailbox.
			errCode = comPop3.MailSignOff();
			
			if (errCode != 0)
			{
				if (DispForm != null)
					DispForm.showError(errCode, comPop3.errDetail, "注销接收服务器");
				return errCode;
			}
			
			// 清空本地接受邮件列表
			
			ClearRecvList();
			
			
			// 处理接收的数据
			if (DispForm != null)
				DispForm.showMessage("正在处理接收的数据");
			
			// The result of HandleRecvData is the return value; the mails it could not handle
			// are already shown as errors.
			errCode = HandleRecvData();
			// 接收回执操作成功
			
			if (DispForm != null)
				DispForm.showMessage("接收回执信息结束");
			
			// NotifyTask runs only after a full receive. Every early return above skips it.
			if (GlobalFunc.getSwitchState("telberix", "ALLOWSENDBILL", false))
				telberix.net.ClsPayReceive.getInstance().NotifyTask();
			
			return errCode;
		} //~ End of ReceiveData()
		
		
		public virtual System.String Get_strRspCount()
		{
			return strRspCount;
		} //~ End of Get_strRspCount()
		
		
		/************************** 私有方法 **********************************/
		
		private System.String GetRegNo(System.String strDocKind, System.String strDocNo)
		{
			// An unknown document kind leaves strSql empty, and an empty command text is what gets
			// executed.
			System.String strRegNo = "";
			System.String strSql = "";
			if (com.ms.vjsharp.lang.StringImpl.equals(strDocKind, "CHECK_OUT"))
			{
				strSql = new System.Text.StringBuilder().Append("SELECT Ciq_Out_Apl.Reg_no FROM Ciq_Out_Apl WHERE (((Ciq_Out_Apl.Inv_no)='").Append(GlobalFunc.getSqlString(strDocNo)).ToString()+"'))";
			}

			if (com.ms.vjsharp.lang.StringImpl.equals(strDocKind, "CHECK_IN"))
			{
				strSql = new System.Text.StringBuilder().Append("SELECT Ciq_In_Apl.Reg_no FROM Ciq_In_Apl WHERE (((Ciq_In_Apl.Inv_no)='").Append(GlobalFunc.getSqlString(strDocNo)).ToString()+"'))";
			}

			if (com.ms.vjsharp.lang.StringImpl.equals(strDocKind, "CHECK_PACK"))
                strSql = new System.Text.StringBuilder().Append("SELECT Ciq_Pack_Apl.decl_reg_no FROM Ciq_Pack_Apl WHERE (((Ciq_Pack_Apl.inv_no)='").Append(GlobalFunc.getSqlString(strDocNo)).ToString()+"'))";
			
			stmt.setCommandText(strSql);
			rtst = stmt.execute();
			// Returns "" when no application has that invoice number. Only the first matching row
			// is read.
			if (!rtst.getEOF())
				strRegNo = rtst.getField(0).getString();
			
			rtst.close();
			return strRegNo;
		}
		
		/// <summary>
		/// This only ever sets bCanSendFeeData to true and never clears it. An empty balance leaves
		/// the flag as it is.
		/// </summary>
		private void  SetbCanSendFeeData()
		{
			System.String strBalance = GlobalParam.getLicense().strBalance;
			
			if (!com.ms.vjsharp.lang.StringImpl.Equals(strBalance, ""))
			{
				// Both values are parsed with parseDouble, so a non-numeric balance or credit
				// throws to the caller. Callers wrap this call in their own catch blocks.
				double ddBalance = java.lang.Double.parseDouble(strBalance);
				
				// Credit is counted only when the balance is not positive. For example, balance
				// -20 and credit 50 give 30, which is above 0, so the flag is set. Balance -20 and
				// credit 20 give 0, which leaves the flag false.
				if (ddBalance > 0)
					bCanSendFeeData = true;
				else
				{
                    strBalance = GlobalParam.getLicense().strCredit;
                    ddBalance = ddBalance + java.lang.Double.parseDouble(strBalance);
                    if (ddBalance > 0)
                        bCanSendFeeData = true;
				}
			}
		}
		
		// 只考虑单据构成的vector
		private int queryBillState(java.util.Vector vectDocKind)
		{
			
			int i = 0;

            int j = 0;
            int k = 0;
            int l = 0;
			System.String ss;
			
			// Kinds other than CHECK_OUT, CHECK_IN and CHECK_PACK are not counted.
			for (i = 0; i < vectDocKind.size(); i++)
			{
				ss = (System.String) vectDocKind.elementAt(i);
				if (com.ms.vjsharp.lang.StringImpl.equals(ss, "CHECK_OUT"))
					j++;
				if (com.ms.vjsharp.lang.StringImpl.equals(ss, "CHECK_IN"))
					k++;
                if (com.ms.vjsharp.lang.StringImpl.equals(ss, "CHECK_PACK"))
                    l++;
			}
			
			
			System.String corpCode = GlobalParam.getLicense().strCorpCode.ToString();
			System.String corppass = GlobalFunc.getPrivateProfilestring("RegInfo", "PassWord_Valid", GlobalParam.strRegFile);
			
			System.String billKindList = "";
			
			// Builds "moduleNN:count;" pairs for non-zero counts only. For example, two CHECK_OUT
			// and one CHECK_PACK give "module10:2;module12:1;". An empty vector gives "".
			if (j > 0)
				billKindList = new System.Text.StringBuilder().Append(billKindList).Append("module10:").Append(j).Append(";").ToString();
			if (k > 0)
				billKindList = new System.Text.StringBuilder().Append(billKindList).Append("module11:").Append(k).Append(";").ToString();
            if (l > 0)
                billKindList = new System.Text.StringBuilder().Append(billKindList).Append("module12:").Append(l).Append(";").ToString();
			
			
			// 计费服务不可用时继续发送单据
			try
			{
				RemoteDataControlService feeService= new RemoteDataControlService();
				
				feeService.Url = GlobalParam.strFeeServiceUrl;
				// The web service timeout is twice the global setting.
				feeService.Timeout = GlobalParam.iWebServiceTimeOut * 2;
				
				
				System.String bb ;
				
				// The reply is split on ';' as code;balance;message. The code must parse as an int
				// or the catch below handles the failure.
				bb = feeService.getBillState(corpCode, corppass, billKindList);
				System.String toto = (System.String) bb;
				System.Char[] cc = {(Char)';'};
				System.String[] ccc = toto.Split(cc);
				
				errCode = System.Convert.ToInt32(ccc[0]);
				
				// A reply starting with "0" counts as success. On failure ccc[1] and ccc[2] are
				// read, so the reply needs at least three parts.
				if (!bb.StartsWith("0"))
				{
					errDetail = new System.Text.StringBuilder().Append("\n剩余余额：").Append(ccc[1]).Append("\n提示信息：").Append(ccc[2]).ToString();
					if (DispForm != null)
						DispForm.showError(errCode, errDetail, "访问计费服务器");
					return errCode;
				}

				return errCode;
			}
			catch (System.Exception e)
			{
                System.Console.WriteLine(e.ToString());
				// When the service cannot be reached, the result is -1005. If balance or credit
				// allows, the result is 1004 instead, so that documents can still be sent.
				errCode = -1005;
				if (!bCanSendFeeData)
					SetbCanSendFeeData();
				if (bCanSendFeeData)
					errCode = 1004;
				return errCode;
			}
		}
		
		
		/// <summary>
		/// When bCanSendFeeData is false, the record is posted to the billing service. When it is
		/// true, the record is only written to Ciqs_TMP_Fee and 1002 is returned. Any failure also
		/// writes the record to Ciqs_TMP_Fee in the finally block.
		/// </summary>
		public virtual int  sendFeeData(System.String strModuleId, System.String strCORPPASS, System.String strBillId, System.String strBillNo, System.String strReceiveCode, System.String strSendState, System.String strMail, System.String strOrgCode, System.String strAplname, System.String strReg_no, System.String strApldate, System.String strContractno, System.String strTemp1, System.String strTemp2)
		{
			// Missing org code and mail are looked up from the application table. GetOrgCode also
			// overwrites the strAplname, strReg_no, strApldate and strContractno fields, not the
			// parameters passed in.
			if (strOrgCode.Trim().Equals(""))
				strOrgCode = GetOrgCode(strModuleId, strBillId);
			
			if (strMail.Trim().Equals(""))
				strMail = GetOrgMail(strOrgCode);
			
			System.String corpCode = GlobalParam.getLicense().strCorpCode.ToString();
			System.String corppass = "";
			// A blank password means the one stored in the registration file is used.
			if (com.ms.vjsharp.lang.StringImpl.Equals(strCORPPASS, ""))
				corppass = GlobalFunc.getPrivateProfilestring("RegInfo", "PassWord_Valid", GlobalParam.strRegFile);
			else
				corppass = strCORPPASS;
			
			bool bResult = true;
			
			System.String result = "";
			
			try
			{
				if (!bCanSendFeeData)
				{
					RemoteDataControlService feeService= new RemoteDataControlService();
					
					feeService.Url = GlobalParam.strFeeServiceUrl;
					feeService.Timeout = GlobalParam.iWebServiceTimeOut * 2;
					
					result = feeService.postBillDatav2(corpCode,
						corppass,
						strModuleId,
						strBillId,
						strBillNo,
						strReceiveCode,
						strSendState,
						strMail,
						strOrgCode,
						strAplname,
						strReg_no,
						strApldate,
						strContractno);

                    if (!result.StartsWith("0"))
					{
                        // If the failure text mentions the password, the post is retried once with
                        // the password from the registration file. This covers a queued record
                        // whose stored password is out of date.
                        if (result.IndexOf("密码") > 0)
						{
                            corppass = GlobalFunc.getPrivateProfilestring("RegInfo", "PassWord_Valid", GlobalParam.strRegFile);
							result = feeService.postBillDatav2(corpCode,
								corppass,
								strModuleId,
								strBillId,
								strBillNo,
								strReceiveCode,
								strSendState,
								strMail,
								strOrgCode,
								strAplname,
								strReg_no,
								strApldate,
								strContractno);
						}
						
						if (!result.StartsWith("0"))
						{
							bResult = false;
							
							// Failure replies are expected as "code;detail". The text before the
							// first ';' must parse as an int.
							int errIndex = result.IndexOf(";", 0);
							
							System.String errInfo = result.Substring(0, errIndex - 0);
							
							errCode = System.Convert.ToInt32(errInfo);
							
							errDetail = result.Substring(errIndex + 1);
							
							// The early return only happens when a dialog exists. In either case
							// the finally block still queues the record, because bResult is false.
							if (DispForm != null)
							{
								DispForm.showError(errCode, errDetail, "提交计费数据");
								return errCode;
							}
						}
					}
					
					// 上报15接口计费
					if (bmodule15 && com.ms.vjsharp.lang.StringImpl.Equals(strModuleId, "module10"))
					{
						if (bCanSendToModue15(strBillId))
						{
							result = feeService.postBillDatav2(corpCode, corppass, "module15", strBillId, strBillNo, strReceiveCode, strSendState, strMail, strOrgCode, strAplname, strReg_no, strApldate, strContractno);

                            if (!result.StartsWith("0"))
							{
								bResult = false;
								
								int errIndex = result.IndexOf(";", 0);
								
								System.String errInfo = result.Substring(0, errIndex - 0);
								
								errCode = System.Convert.ToInt32(errInfo);
								
								errDetail = result.Substring(errIndex + 1);
								
								if (DispForm != null)
								{
									DispForm.showError(errCode, errDetail, "提交计费数据");
									return errCode;
								}
							}
						}
					}
				}
				else
				{
					System.String strSql = new java.lang.StringBuffer().append("INSERT INTO Ciqs_TMP_Fee (CORPCODE, CORPPASS, MODULEID, BILLID, BILLNO, RECEIVECODE, SENDSTATE,MAILADDRESS,ORGCODE,aplname,reg_no,apldate,contractno,temp1,temp2) VALUES('").append(GlobalFunc.getSqlString(corpCode)).append("','").append(GlobalFunc.getSqlString(corppass)).append("','").append(GlobalFunc.getSqlString(strModuleId)).append("','").append(GlobalFunc.getSqlString(strBillId)).append("','").append(GlobalFunc.getSqlString(strBillNo)).append("','").append(GlobalFunc.getSqlString(strReceiveCode)).append("','").append(GlobalFunc.getSqlString(strSendState)).append("','").append(GlobalFunc.getSqlString(strMail)).append("','").append(GlobalFunc.getSqlString(strOrgCode)).append("','").append(GlobalFunc.getSqlString(strAplname)).append("','").append(GlobalFunc.getSqlString(strReg_no)).append("','").append(GlobalFunc.getSqlString(strApldate)).append("','").append(GlobalFunc.getSqlString(strContractno)).append("','").append(GlobalFunc.getSqlString(strTemp1)).append("','").append(GlobalFunc.getSqlString(strTemp2)).append("')").ToString();
					
					stmt.setCommandText(strSql);
					
					stmt.execute();
					
					// 1002 is positive, so scanTableTempFee keeps the row rather than deleting it.
					errCode = 1002;
				}
				
			}
			catch (System.Exception e)
			{
                System.Console.WriteLine(e.ToString());
				
				bResult = false;
				try
				{
					// A failure in the balance check is swallowed here, so the catch still returns
					// a code.
					if (!bCanSendFeeData)
						SetbCanSendFeeData();
				}
				catch (System.Exception)
				{
				}
				// With usable balance or credit the result is 1003. Otherwise errCode keeps
				// whatever value it had before the exception.
				if (bCanSendFeeData)
					errCode = 1003;
				
				return errCode;
			}
			finally
			{
				if (!bResult)
				{
					// An empty bill no or receive code is passed as null before the queue insert.
					// This relies on how getSqlString handles null.
					if (com.ms.vjsharp.lang.StringImpl.equals(strBillNo, ""))
						strBillNo = null;
					
					if (com.ms.vjsharp.lang.StringImpl.equals(strReceiveCode, ""))
						strReceiveCode = null;
					
					System.String strSql = new java.lang.StringBuffer().append("INSERT INTO Ciqs_TMP_Fee (CORPCODE, CORPPASS, MODULEID, BILLID, BILLNO, RECEIVECODE, SENDSTATE,MAILADDRESS,ORGCODE,aplname,reg_no,apldate,contractno,temp1,temp2) VALUES('").append(GlobalFunc.getSqlString(corpCode)).append("','").append(GlobalFunc.getSqlString(corppass)).append("','").append(GlobalFunc.getSqlString(strModuleId)).append("','").append(GlobalFunc.getSqlString(strBillId)).append("','").append(GlobalFunc.getSqlString(strBillNo)).append("','").append(GlobalFunc.getSqlString(strReceiveCode)).append("','").append(GlobalFunc.getSqlString(strSendState)).append("','").append(GlobalFunc.getSqlString(strMail)).append("','").append(GlobalFunc.getSqlString(strOrgCode)).append("','").append(GlobalFunc.getSqlString(strAplname)).append("','").append(GlobalFunc.getSqlString(strReg_no)).append("','").append(GlobalFunc.getSqlString(strApldate)).append("','").append(GlobalFunc.getSqlString(strContractno)).append("','").append(GlobalFunc.getSqlString(strTemp1)).append("','").append(GlobalFunc.getSqlString(strTemp2)).append("')").ToString();
					
					stmt.setCommandText(strSql);
					stmt.execute();
				}
			}
			
			return errCode;
		}
		
		private bool bCanSendToModue15(System.String strSeqNo)
		{
			bool bResult = false;
			
			System.String strSql = new System.Text.StringBuilder().Append("select count(*) from ciq_out_apl where Inv_no ='").Append(GlobalFunc.getSqlString(strSeqNo)).Append("'").ToString();
			
			try
			{
				stmt.setCommandText(strSql);
				rtst = stmt.execute();

				if (!rtst.getEOF())
				{
					System.String strtmp = rtst.getField(0).getString();
					// A count of "0" means no out-application with that invoice number. A query
					// error also gives false.
					if (com.ms.vjsharp.lang.StringImpl.Equals(strtmp, "0"))
						bResult = false;
					else
						bResult = true;
				}
				rtst.close();
				
			}
			catch (System.Exception e)
			{
                System.Console.WriteLine(e.StackTrace);
			}
			return bResult;
		}
		
		private System.String GetOrgCode(System.String strModuleID, System.String strBillId)
		{
			if (strBillId.Trim().Equals("") || strModuleID.Trim().Equals(""))
				return "";
			
			System.String strTbl = "";
			// A module id other than module10, 11 or 12 leaves strTbl empty, and that query then
			// fails into the catch.
			if (strModuleID.Trim().Equals("module10"))
				strTbl = "Ciq_Out_Apl";
			else if (strModuleID.Trim().Equals("module11"))
				strTbl = "Ciq_In_Apl";
            else if (strModuleID.Trim().Equals("module12"))
                strTbl = "Ciq_Pack_Apl";
			
			System.String strOrgCode = "";
			System.String strSql = new System.Text.StringBuilder().Append("select Check_org_code,Apl_name,Reg_no +'|'+consignor_code+'|'+consignee_code ,Apl_date,Contract_no from ").Append(strTbl).Append(" where Inv_no ='").Append(GlobalFunc.getSqlString(strBillId)).Append("'").ToString();
			
			
			try
			{
				stmt.setCommandText(strSql);
				rtst = stmt.execute();

				// If several rows match, the values from the last row are kept.
				while (!rtst.getEOF())
				{
					strOrgCode = rtst.getField(0).getString();
					if (strOrgCode == null)
						strOrgCode = "";

					strAplname = rtst.getField(1).getString();
					if (strAplname == null)
						strAplname = "";

					strReg_no = rtst.getField(2).getString();
					if (strReg_no == null)
						strReg_no = "";
					
					strApldate = rtst.getField(3).getString();
					if (strApldate == null)
						strApldate = "";

					strContractno = rtst.getField(4).getString();
					if (strContractno == null)
						strContractno = "";

					rtst.moveNext();
				}
				rtst.close();
				
			}
			catch (System.Exception e)
			{
                System.Console.WriteLine(e.StackTrace);
			}
			
			return strOrgCode;
		}
		
		private System.String GetOrgMail(System.String strOrgCode)
		{
			System.String strOrgMail = "";
			
			System.String strSql = new System.Text.StringBuilder().Append("select Decl_Mail from CiqS_T_Org_Info where Org_Code ='").Append(GlobalFunc.getSqlString(strOrgCode)).Append("'").ToString();
			
			try
			{
				stmt.setCommandText(strSql);
				rtst = stmt.execute();

				// The last matching row wins, and "" is returned when the org has no entry.
				while (!rtst.getEOF())
				{
					strOrgMail = rtst.getField(0).getString();
					if (strOrgMail == null)
						strOrgMail = "";

					rtst.moveNext();
				}
				rtst.close();
				
			}
			catch (System.Exception e)
			{
                System.Console.WriteLine(e.StackTrace);
			}
			
			return strOrgMail;
		}

        public virtual bool scanTableTempFee()
        {
            System.String strSql;
            int errCode = 0;

            // Non-billing software types have nothing to flush and count as success.
            if (com.ms.vjsharp.lang.StringImpl.equals(GlobalParam.getLicense().strSoftwareType.ToString(), "1"))
            {
                try
                {
                    strSql = "SELECT ID, MODULEID, BILLID, BILLNO, RECEIVECODE, SENDSTATE,MAILADDRESS,ORGCODE,CORPPASS,aplname,reg_no,apldate,contractno,temp1,temp2"
                        +" FROM Ciqs_TMP_Fee";
                    stmt.setCommandText(strSql);
                    rtst2 = stmt.execute();

                    while (!rtst2.getEOF())
                    {
                        System.String strtmpID = rtst2.getField(0).getString();
                        if (strtmpID == null)
                            strtmpID = "";

                        System.String strModuleID = rtst2.getField(1).getString();
                        if (strModuleID == null)
                            strModuleID = "";

                        System.String strBillID = rtst2.getField(2).getString();
                        if (strBillID == null)
                            strBillID = "";

                        System.String strBillNo = rtst2.getField(3).getString();
                        if (strBillNo == null)
                            strBillNo = "";

                        System.String strReceiveCode = rtst2.getField(4).getString();
                        if (strReceiveCode == null)
                            strReceiveCode = "";

                        System.String strSendState = rtst2.getField(5).getString();
                        if (strSendState == null)
                            strSendState = "";

                        System.String strMail = rtst2.getField(6).getString();
                        if (strMail == null)
                            strMail = "";

                        System.String strOrgCode = rtst2.getField(7).getString();
                        if (strOrgCode == null)
                            strOrgCode = "";

                        System.String strCorppass = rtst2.getField(8).getString();
                        if (strCorppass == null)
                            strCorppass = "";

                        System.String straplname = rtst2.getField(9).getString();
                        if (straplname == null)
                            straplname = "";

                        System.String strReg_no = rtst2.getField(10).getString();
                        if (strReg_no == null)
                            strReg_no = "";

                        System.String strApldate = rtst2.getField(11).getString();
                        if (strApldate == null)
                            strApldate = "";

                        System.String strContractno = rtst2.getField(12).getString();
                        if (strContractno == null)
                            strContractno = "";

                        System.String strTemp1 = rtst2.getField(13).getString();
                        if (strTemp1 == null)
                            strTemp1 = "";

                        System.String strTemp2 = rtst2.getField(14).getString();
                        if (strTemp2 == null)
                            strTemp2 = "";

                        // Once balance or credit allows local queuing, the loop stops with success
                        // and leaves the remaining rows in the table.
                        if (!bCanSendFeeData)
                        {
                            errCode = sendFeeData(strModuleID, strCorppass, strBillID, strBillNo, strReceiveCode, strSendState, strMail, strOrgCode, straplname, strReg_no, strApldate, strContractno, strTemp1, strTemp2);

                            // Only an accepted record is deleted. Positive codes keep the row and
                            // move on. A negative code stops the scan as -1006.
                            if (errCode == 0)
                            {
                                strSql = "DELETE * FROM Ciqs_TMP_Fee WHERE ID =" + strtmpID;

                                stmt.setCommandText(strSql);
                                stmt.execute();
                            }
                            else if (errCode < 0)
                            {
                                errCode = -1006;
                                break;
                            }
                        }
                        else
                        {
                            errCode = 0;
                            break;
                        }

                        rtst2.moveNext();
                    }   //~ while (!rtst2.getEOF())
                    rtst2.close();

                    // Only errCode 0 after the loop means success. A last row that ended with a
                    // positive code makes the whole scan fail.
                    if (errCode == 0)
                        return true;
                    else
                        return false;
                }
                catch (System.Exception e)
                {
                    System.Console.WriteLine(e.ToString());
                    if (DispForm != null)
                        DispForm.showError(-1001, e.Message, "提交计费数据");
                    return false; // 如果计费有问题全局终止
                }
            }
            else
                return true;
        }
		
		public virtual void  AlertMessage(System.String AlertType)
		{
			System.String AlertMessage = "";
			// An alert is shown only when the alert switch is "1", the licence alert state is not
			// "0", and the requested type equals that state. MidAlert is "3" and AfterAlert is
			// "4".
			if (GlobalParam.LicenseInfo.strAlertSwith.Equals("1") && !GlobalParam.LicenseInfo.strAlertState.Equals("0"))
			{
				AlertMessage = new System.Text.StringBuilder().Append(AlertMessage).Append("   ").Append(GlobalParam.LicenseInfo.strAlertDesc).ToString();
				// Type "0" licences are service-dated and show an expiry date. Other types show
				// the remaining balance.
				if (GlobalParam.LicenseInfo.strSoftwareType.Equals("0"))
					AlertMessage = new System.Text.StringBuilder().Append(AlertMessage).Append("   服务到期日：").Append(GlobalParam.LicenseInfo.strServiceDate).ToString();
				else
					AlertMessage = new System.Text.StringBuilder().Append(AlertMessage).Append("   余额：").Append(GlobalParam.LicenseInfo.strBalance).ToString();

                if (com.ms.vjsharp.lang.StringImpl.Equals(AlertType, GlobalParam.LicenseInfo.strAlertState))
					System.Windows.Forms.MessageBox.Show(null, AlertMessage, "提示信息");
			}
		}
		
		/// <summary> Creates and returns a copy of this object.  The precise meaning
		/// of "copy" may depend on the class of the object. The general
		/// intent is that, for any object <tt>x</tt>, the expression:
		/// <blockquote>
		/// <pre>
		/// x.clone() != x</pre></blockquote>
		/// will be true, and that the expression:
		/// <blockquote>
		/// <pre>
		/// x.clone().getClass() == x.getClass()</pre></blockquote>
		/// will be <tt>true</tt>, but these are not absolute requirements.
		/// While it is typically the case that:
		/// <blockquote>
		/// <pre>
		/// x.clone().equals(x)</pre></blockquote>
		/// will be <tt>true</tt>, this is not an absolute requirement.
		/// <p>
		/// By convention, the returned object should be obtained by calling
		/// <tt>super.clone</tt>.  If a class and all of its superclasses (except
		/// <tt>Object</tt>) obey this convention, it will be the case that
		/// <tt>x.clone().getClass() == x.getClass()</tt>.
		/// <p>
		/// By convention, the object returned by this method should be independent
		/// of this object (which is being cloned).  To achieve this independence,
		/// it may be necessary to modify one or more fields of the object returned
		/// by <tt>super.clone</tt> before returning it.  Typically, this means
		/// copying any mutable objects that comprise the internal "deep structure"
		/// of the object being cloned and replacing the references to these
		/// objects with references to the copies.  If a class contains only
		/// primitive fields or references to immutable objects, then it is usually
		/// the case that no fields in the object returned by <tt>super.clone</tt>
		/// need to be modified.
		/// <p>
		/// The method <tt>clone</tt> for class <tt>Object</tt> performs a
		/// specific cloning operation. First, if the class of this object does
		/// not implement the interface <tt>Cloneable</tt>, then a
		/// <tt>CloneNotSupportedException</tt> is thrown. Note that all arrays
		/// are considered to implement the interface <tt>Cloneable</tt>.
		/// Otherwise, this method creates a new instance of the class of this
		/// object and initializes all its fields with exactly the contents of
		/// the corresponding fields of this object, as if by assignment; the
		/// contents of the fields are not themselves cloned. Thus, this method
		/// performs a "shallow copy" of this object, not a "deep copy" operation.
		/// <p>
		/// The class <tt>Object</tt> does not itself implement the interface
		/// <tt>Cloneable</tt>, so calling the <tt>clone</tt> method on an object
		/// whose class is <tt>Object</tt> will result in throwing an
		/// exception at run time.
		/// </summary>
		/// <returns>     a clone of this instance.
		/// </returns>
		/// <exception cref="java.lang.CloneNotSupportedException"> if the object's class does not
		/// support the <code>Cloneable</code> interface. Subclasses
		/// that override the <code>clone</code> method can also
		/// throw this exception to indicate that an instance cannot
		/// be cloned.
		/// </exception>
		/// <seealso cref="java.lang.Cloneable">
		/// </seealso>
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object  MemberwiseClone()
		{
            // The J# runtime clone check runs first, so a non-Cloneable instance throws
            // CloneNotSupportedException before the shallow copy is made.
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		/// <summary> Returns a string representation of the object. In general, the
		/// <code>toString</code> method returns a string that
		/// "textually represents" this object. The result should
		/// be a concise but informative representation that is easy for a
		/// person to read.
		/// It is recommended that all subclasses override this method.
		/// <p>
		/// The <code>toString</code> method for class <code>Object</code>
		/// returns a string consisting of the name of the class of which the
		/// object is an instance, the at-sign character `<code>@</code>', and
		/// the unsigned hexadecimal representation of the hash code of the
		/// object. In other words, this method returns a string equal to the
		/// value of:
		/// <blockquote>
		/// <pre>
		/// getClass().getName() + '@' + Integer.toHexString(hashCode())
		/// </pre></blockquote>
		/// </summary>
		/// <returns>  a string representation of the object.
		/// </returns>
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public  override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}

		// 发件邮箱地址
		private System.String strMailAddr = "";

		// 邮箱中待接收的邮件编号
		private java.util.Vector vecRecvList = new java.util.Vector();

		/// <summary>
		/// Called once a bill's mail is sent (kind, inv_no, WoodPackXml; false keeps the row in
		/// the outbox) and for each receipt that carries a declaration number (kind, inv_no,
		/// decl_no); the wood-package transport hooks its posts in here.
		/// </summary>
		internal System.Func<System.String, System.String, System.String, bool> onBillSent = null;
		internal System.Action<System.String, System.String, System.String> onReceipt = null;

		/*************************************************************
		function:	读取当前模块的 SMTP/POP3 通信参数
		return:		0  成功
		-1 没有设置通信参数
		*************************************************************/
		public virtual int InitComm()
		{
			CommParam param = CommParam.LoadFor(DispForm, false);
			if (param == null)
				return -1;
			strSmtpIp = param.SmtpServer;
			nSmtpPort = CommParam.toInt(param.SmtpPort, 25);
			strPop3Ip = param.Pop3Server;
			nPop3Port = CommParam.toInt(param.Pop3Port, 110);
			strMailAddr = param.MailAddr;
			strUser = param.MailUser;
			strPass = param.MailPass;
			nTimeOut = CommParam.toInt(param.TimeOut, 40);
			bEstp = param.IsEsmtp.Equals("1");
			bApop = param.IsApop.Equals("1");
			bSmtpSSL = param.SmtpSSL.Equals("1");
			bPop3SSL = param.Pop3SSL.Equals("1");
			isKeyAuth = param.KeyAuth;
			isSing = param.IsSign;
			bSign = isSing.Equals("1");
			return 0;
		}

		/// <summary>
		/// The loaded POP3 settings, for the wood-package transport's own receive step.
		/// </summary>
		internal void CopyPop3Settings(out System.String strPop3Ip, out int nPop3Port, out System.String strUser, out System.String strPass, out int nTimeOut, out bool bApop, out bool bPop3SSL, out System.String isKeyAuth)
		{
			strPop3Ip = this.strPop3Ip;
			nPop3Port = this.nPop3Port;
			strUser = this.strUser;
			strPass = this.strPass;
			nTimeOut = this.nTimeOut;
			bApop = this.bApop;
			bPop3SSL = this.bPop3SSL;
			isKeyAuth = this.isKeyAuth;
		}

		/*************************************************************
		function:	发送发件箱中的全部单据
		return:		0  成功
		<0 失败
		*************************************************************/
		public virtual int SendData()
		{
			stmt.setCommandText("SELECT BUSINESSID, BusinessDocKind, X_SNRF, X_SenderUID, SendContent, WoodPackXml FROM COMM_INFOSMTPPOP3");
			rtst = stmt.execute();
			java.util.Vector vecRows = new java.util.Vector();
			java.util.Vector vecDocKind = new java.util.Vector();
			while (!rtst.getEOF())
			{
				System.String[] row = new System.String[6];
				for (int i = 0; i < row.Length; i++)
					row[i] = GlobalFunc.getCorrectValue(rtst.getField(i).getString());
				vecRows.addElement(row);
				vecDocKind.addElement(row[1]);
				rtst.moveNext();
			}
			rtst.close();

			if (DispForm != null)
			{
				DispForm.showMessage("开始发送单据，共" + vecRows.size() + "份");
				DispForm.setProgress(vecRows.size());
			}
			if (vecRows.size() == 0)
				return 0;

			bool bFee = com.ms.vjsharp.lang.StringImpl.equals(GlobalParam.getLicense().strSoftwareType, "1");
			if (bFee)
			{
				errCode = queryBillState(vecDocKind);
				if (errCode < 0)
					return errCode;
			}

			int nRet = 0;
			CommSmtp smtp = new CommSmtp(strSmtpIp, nSmtpPort, strUser, strPass, nTimeOut, bEstp, bSmtpSSL);
			for (int i = 0; i < vecRows.size(); i++)
			{
				System.String[] row = (System.String[]) vecRows.elementAt(i);
				System.String strModuleID = CommBill.getModuleID(row[1]);
				System.String strOrgCode = GetOrgCode(strModuleID, row[0]);
				System.String strOrgMail = GetOrgMail(strOrgCode);
				if (strOrgMail.Equals(""))
				{
					errDetail = "单据" + row[0] + "的检验检疫机构(" + strOrgCode + ")没有申报邮箱";
					if (DispForm != null)
						DispForm.showError(-3, errDetail, "发送数据");
					return -3;
				}
				System.String strContent = row[4];
				if (bSign)
				{
					Telnoto.Security.CryptographyHelper helper = new Telnoto.Security.CryptographyHelper();
					strContent = strContent.IndexOf("xml version=") >= 0 ? helper.SignXML(strContent) : helper.SignEDI(strContent);
				}
				if (DispForm != null)
					DispForm.showMessage("发送单据" + row[0] + "到" + strOrgMail);
				errCode = smtp.SendMail(strMailAddr, strOrgMail, BuildMail(strOrgMail, row[1], row[2], row[3], strContent));
				if (errCode != 0)
				{
					errDetail = smtp.errDetail;
					if (DispForm != null)
						DispForm.showError(errCode, errDetail, "发送数据");
					return errCode;
				}
				if (DispForm != null)
					DispForm.showProgress(i + 1);
				if (onBillSent != null && !onBillSent(row[1], row[0], row[5]))
				{
					nRet = -7;
					continue;
				}
				CommBill.MarkSent(stmt, row[1], row[0]);
				if (bFee)
					sendFeeData(strModuleID, "", row[0], "", "", "1", strOrgMail, strOrgCode, strAplname, strReg_no, strApldate, strContractno, "", "");
			}
			if (DispForm != null)
				DispForm.showMessage("发送单据结束");
			return nRet;
		}

		/// <summary>
		/// A declaration mail: the X- headers and the content as Base64 of its GB2312 bytes.
		/// </summary>
		private System.String BuildMail(System.String strTo, System.String strAprf, System.String strSnrf, System.String strSenderUID, System.String strContent)
		{
			return new System.Text.StringBuilder()
				.Append("From: <").Append(strMailAddr).Append(">\r\n")
				.Append("To: <").Append(strTo).Append(">\r\n")
				.Append("Subject: ").Append(strAprf).Append(" ").Append(strSnrf).Append("\r\n")
				.Append("Date: ").Append(System.DateTime.Now.ToString("r")).Append("\r\n")
				.Append("MIME-Version: 1.0\r\n")
				.Append("Content-Type: text/plain; charset=\"gb2312\"\r\n")
				.Append("Content-Transfer-Encoding: base64\r\n")
				.Append("X-APRF: ").Append(strAprf).Append("\r\n")
				.Append("X-SNRF: ").Append(strSnrf).Append("\r\n")
				.Append("X-SenderUID: ").Append(strSenderUID).Append("\r\n")
				.Append("X-Sender: ").Append(strMailAddr).Append("\r\n")
				.Append("X-Receiver: ").Append(strTo).Append("\r\n")
				.Append("\r\n")
				.Append(basEncoder.encode(strContent)).ToString();
		}

		internal int DownloadList(CommPop3 comPop3)
		{
			vecRecvList = new java.util.Vector();
			return comPop3.MailList(vecRecvList);
		}

		/// <summary>
		/// Each listed mail is saved as a file in strTempDir.
		/// </summary>
		internal int DownloadData(CommPop3 comPop3)
		{
			System.IO.Directory.CreateDirectory(strTempDir);
			System.String strStamp = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
			for (int i = 0; i < vecRecvList.size(); i++)
			{
				System.String strNo = (System.String) vecRecvList.elementAt(i);
				System.String strMail = comPop3.MailRetrieve(strNo);
				if (strMail == null)
					return -5;
				System.IO.File.WriteAllText(strTempDir + "\\" + strStamp + "_" + strNo + ".eml", strMail, System.Text.Encoding.GetEncoding("ISO-8859-1"));
			}
			return 0;
		}

		/// <summary>
		/// The downloaded mails are deleted on the server.
		/// </summary>
		internal int HandleRecvList(CommPop3 comPop3)
		{
			for (int i = 0; i < vecRecvList.size(); i++)
			{
				errCode = comPop3.MailDelete((System.String) vecRecvList.elementAt(i));
				if (errCode != 0)
				{
					errDetail = comPop3.errDetail;
					return errCode;
				}
			}
			return 0;
		}

		internal void ClearRecvList()
		{
			vecRecvList = new java.util.Vector();
		}

		/// <summary>
		/// Handles every downloaded mail: a notice (X-APRF PUBLICINFO) is kept in Comm_PublicInfo,
		/// any other mail carries a RECEIPTS document whose receipts are stored. strRspCount is the
		/// number of receipts stored; a handled file is deleted.
		/// </summary>
		internal int HandleRecvData()
		{
			int nCount = 0;
			int nRet = 0;
			System.String[] files = System.IO.Directory.Exists(strTempDir) ? System.IO.Directory.GetFiles(strTempDir, "*.eml") : new System.String[0];
			System.Array.Sort(files);
			foreach (System.String strFile in files)
			{
				System.String strMail = System.IO.File.ReadAllText(strFile, System.Text.Encoding.GetEncoding("ISO-8859-1"));
				System.String strAprf = ediHeader.getHeader(strMail, "X-APRF");
				try
				{
					System.String strBody = basDecoder.decode(ediHeader.getBody(strMail));
					if (strAprf.Equals("PUBLICINFO"))
					{
						stmt.setCommandText("INSERT INTO Comm_PublicInfo (Title, Content, RecvTime) VALUES (?, ?, ?)");
						stmt.executeUpdate(new object[] { ediHeader.getHeader(strMail, "Subject"), strBody, System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
						if (DispForm != null)
							DispForm.bPublicInfo = true;
					}
					else
						nCount += SaveReceipts(strBody, strAprf, ediHeader.getHeader(strMail, "X-SNRF"));
					System.IO.File.Delete(strFile);
				}
				catch (System.Exception e)
				{
					System.Console.WriteLine(e.ToString());
					if (DispForm != null)
						DispForm.showError(-6, e.Message, "处理回执" + System.IO.Path.GetFileName(strFile));
					nRet = -6;
				}
			}
			strRspCount = nCount + "";
			return nRet;
		}

		/// <summary>
		/// Stores the receipts of a RECEIPTS document; the number stored.
		/// </summary>
		private int SaveReceipts(System.String strXml, System.String strDocKind, System.String strInvNo)
		{
			int nCount = 0;
			domDoc.XmlResolver = null;
			domDoc.LoadXml(strXml);
			foreach (System.Xml.XmlNode item in domDoc.SelectNodes("RECEIPTS/*[DECL_NO]"))
			{
				System.String strDeclNo = item.SelectSingleNode("DECL_NO").InnerText;
				if (CommBill.SaveReceipt(stmt, strDeclNo, GetText(item, "RECEIPT_CODES"), GetText(item, "RECEIPT_DATE"), GetText(item, "DECL_GET_NO"), GetText(item, "RECEIPT_DETAILS")))
					nCount++;
				if (onReceipt != null && !strDeclNo.Equals(""))
					onReceipt(strDocKind, strInvNo, strDeclNo);
			}
			return nCount;
		}

		private static System.String GetText(System.Xml.XmlNode node, System.String strName)
		{
			System.Xml.XmlNode child = node.SelectSingleNode(strName);
			return child == null ? "" : child.InnerText;
		}
	} //~ End of class CommSmtpPop3
}
