/*
 * Wraps a CommSmtpPop3 mail client and adds two extras: fee reporting to a remote billing web
 * service, and posting of wood-packaging declaration data to a separate HTTP platform. Sending and
 * the POP3 receive steps go to the inner client. Its onBillSent and onReceipt callbacks route back
 * here, so a sent bill can post its wood-package XML and a receipt that carries a declaration
 * number can post the fill-up. ReceiveData drives one receive run: an optional fee step, POP3
 * sign-on, list and data download, mailbox housekeeping, sign-off, then local processing of what
 * arrived. Fee records that are not posted online are queued in Ciqs_TMP_Fee, and scanTableTempFee
 * replays that queue. The POP3 fields stay at their defaults until a successful InitComm copies
 * them from the inner client.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using com.ms.wfc.data;
using telberix.net;
using telberix.netLib;
using telberix.webservice.WebReference;

namespace telberix
{
	public partial class CommSmtpPackPop3 : CommInterface
	{
		/// <summary>
		/// Last result code of the most recent step; the POP3 path treats 0 as success and any
		/// other value as a failure to report and return.
		/// </summary>
		public int errCode;
		public string errDetail;
		/// <summary>
		/// Copied from the inner client by HandleRecvData, so it only has a value after a receive
		/// run reaches local processing.
		/// </summary>
		public string strRspCount;

		/// <summary>
		/// From the module10 USEMODULE15 switch; when true, a module10 bill that exists in
		/// ciq_out_apl is posted to the fee service a second time under module15.
		/// </summary>
		private bool bmodule15;

		public string isKeyAuth;
		public string isSing;

		/// <summary>
		/// Connection defaults; InitComm overwrites the POP3 ones (host, port, user, password,
		/// timeout) with the inner client's settings.
		/// </summary>
		private string strSmtpIp = "";
		private int nSmtpPort = 25;
		private string strPop3Ip = "";
		private int nPop3Port = 110;
		private string strUser = "";
		private string strPass = "";
		private int nTimeOut = 40;

		/// <summary>
		/// bApop and bPop3SSL are filled by InitComm and passed to CommPop3 in ReceiveData.
		/// </summary>
		private bool bEstp;
		private bool bApop;
		private bool bEncry;
		private bool bSign;
		private bool bSmtpSSL;
		private bool bPop3SSL;

		/// <summary>
		/// Becomes true after the fee queue has been replayed once, or at once for non-service
		/// licenses, so later ReceiveData calls on the same instance skip the replay.
		/// </summary>
		public bool bSendTmpFeeFinish = false;

		private DlgCommInfo DispForm;
		private Command stmt;
		private Recordset rtst;
		private Recordset rtst2;
		private CommEDIHeader ediHeader;
		private CommBASE64Encoder basEncoder;
		private CommBASE64Decoder basDecoder;
		private XmlDocument domDoc;
		private string strTempDir;
		/// <summary>
		/// Alert type codes in the form AlertMessage compares against the license's alert state.
		/// </summary>
		private string MidAlert;
		private string AfterAlert;
		/// <summary>
		/// False means fee records are posted online. It turns true only through
		/// SetbCanSendFeeData, after a fee-service call throws and the license balance (plus
		/// credit) is positive; from then on sendFeeData queues records in Ciqs_TMP_Fee instead of
		/// posting them.
		/// </summary>
		private bool bCanSendFeeData;

		/// <summary>
		/// Filled as a side effect of GetOrgCode; when several rows match, the last row's values
		/// are kept.
		/// </summary>
		private string strAplname = "";
		private string strReg_no = "";
		private string strApldate = "";
		private string strContractno = "";

		/// <summary>
		/// From the TELBERIX Approved switch; packPost exists only when this is true, and every
		/// wood-package step checks packPost for null before using it.
		/// </summary>
		private bool bApproved;
		private CommPackPost packPost = null;

		// 邮件收发: sending and the receive steps are those of CommSmtpPop3
		private CommSmtpPop3 mail = null;

		private string MessageData;
		private string Operater;
		private string DocType;
		private string BusinessID;
		private string Password;

		/// <summary>
		/// Builds the database command on the shared connection and the inner mail client, and
		/// wires the callbacks. Because wood-package posting rides on the inner client's send and
		/// receipt handling, leaving packPost null reduces both callbacks to no-ops.
		/// </summary>
		public CommSmtpPackPop3( DlgCommInfo DispForm )
		{
			errCode = 0;
			errDetail = "";
			strRspCount = "";

			this.DispForm = null;
			stmt = null;
			rtst = null;
			rtst2 = null;
			ediHeader = null;
			basEncoder = null;
			basDecoder = null;
			domDoc = null;
			strTempDir = GlobalParam.getCurrentDir() + "\\module10\\temp";
			MidAlert = "3";
			AfterAlert = "4";
			bCanSendFeeData = false;

			this.DispForm = DispForm;
			stmt = new Command();
			stmt.setActiveConnection( ClsDataBaseCheck.getConn() );
			ediHeader = new CommEDIHeader();
			basEncoder = new CommBASE64Encoder();
			basDecoder = new CommBASE64Decoder();
			domDoc = new XmlDocument();

			// Read before packPost and mail are created; sendFeeData consults it for the module15
			// second post.
			bmodule15 = GlobalFunc.getSwitchState( "module10", "USEMODULE15", false );
			MidAlert = "3";
			AfterAlert = "4";
		    bApproved = GlobalFunc.getSwitchState("TELBERIX", "Approved", false);
		    if( bApproved == true)
		       packPost = new CommPackPost(this, DispForm );
			mail = new CommSmtpPop3( DispForm );
			// The callback takes (docKind, invNo, xml), while CommPackPost.PostWoodPack takes
			// (invNo, docKind, xml); the private PostWoodPack below swaps the order.
			mail.onBillSent = PostWoodPack;
			mail.onReceipt = PostFillUp;
		}

		//-------------------------------------------------------------------------
		public virtual int ClearComm()
		{
			// Only the wood-package poster holds a resource to release; without packPost this does
			// nothing.
			if( packPost != null) packPost.LogClose();
			return 0;
		}
		//-------------------------------------------------------------------------

		public virtual bool bGetSendTypeState()
		{
			return bCanSendFeeData;
		}

		//-------------------------------------------------------------------------
		public virtual int ReceiveData()
		{
			// Service licenses (type "1") settle fees before receiving. With ALLOWSENDBILL on,
			// ClsPayReceive handles payment on every run. Otherwise the Ciqs_TMP_Fee queue is
			// replayed once per instance, and a failed replay aborts the whole receive with -1
			// before the mailbox is touched.
			if( GlobalParam.getLicense().strSoftwareType.Equals("1") ) // 0-euipment 1-service
			{
				if( GlobalFunc.getSwitchState("telberix", "ALLOWSENDBILL", false) == true )
				{
					ClsPayReceive.getInstance().Pay();
				}
				else if( bSendTmpFeeFinish == false )
				{
					if( DispForm != null ) DispForm.showMessage("正在连接计费服务器" );
					if( !scanTableTempFee() ) return -1;
					bSendTmpFeeFinish = true;
				}

			}
			else
				bSendTmpFeeFinish = true;

			if( DispForm != null )
			{
				DispForm.showMessage("\r\n" );
				DispForm.showMessage("开始接收回执信息" );
			}

			// Built from the fields InitComm copied; before that they hold the defaults, e.g. an
			// empty host and port 110.
			CommPop3 commPop3 = new CommPop3( strPop3Ip, nPop3Port, strUser, strPass, nTimeOut,
					bApop, bPop3SSL, isKeyAuth );

			if( DispForm != null )
				DispForm.showMessage("登录接收服务器" + strPop3Ip );
	    		if( DispForm != null ) DispForm.setProgress( 0 );
			// Each POP3 step from here on follows one pattern: on a nonzero code it shows the
			// error, signs off, and returns that code. The sign-off result on these paths is
			// ignored.
			errCode = commPop3.MailSignOn();
			if( errCode != 0 )
			{
				if( DispForm != null )
					DispForm.showError( errCode, commPop3.errDetail, "登录接收服务器" );
				commPop3.MailSignOff();
				return errCode;
			}

			if( DispForm != null )
				DispForm.showMessage("接收邮件列表" );
			errCode = DownloadList(commPop3);
			if( errCode != 0 )
			{
				if( DispForm != null )
					DispForm.showError( errCode, commPop3.errDetail, "下载邮件列表" );
				commPop3.MailSignOff();
				return errCode;
			}

			if( DispForm != null )
				DispForm.showMessage("下载邮件数据" );
			errCode = DownloadData(commPop3);
			if( errCode != 0 )
			{
				if( DispForm != null )
					DispForm.showError( errCode, commPop3.errDetail, "下载邮件数据" );
				commPop3.MailSignOff();
				return errCode;
			}

			if( DispForm != null )
				DispForm.showMessage("整理邮箱数据" );
			// This failure is reported with this class's errDetail, which HandleRecvList copies
			// from the inner client, not with commPop3.errDetail.
			errCode = HandleRecvList(commPop3);
			if( errCode != 0 )
			{
				commPop3.MailSignOff();
				if( DispForm != null )
					DispForm.showError( errCode, errDetail, "整理邮箱数据" );
				return errCode;
			}

			if( DispForm != null )
				DispForm.showMessage("注销接收服务器" + strPop3Ip );
			// A failed sign-off returns here, so ClearRecvList and HandleRecvData are skipped for
			// this run.
			errCode = commPop3.MailSignOff();
			if( errCode != 0 )
			{
				if( DispForm != null )
					DispForm.showError( errCode, commPop3.errDetail, "注销接收服务器" );
				return errCode;
			}

	        //以下处理需要处理的数据
	        ClearRecvList();
	        if( DispForm != null )
	        	DispForm.showMessage("正在处理接收的数据" );
	        errCode = HandleRecvData();
	 		if( DispForm != null )
	 			DispForm.showMessage("接收回执信息结束");

			if( GlobalFunc.getSwitchState("telberix", "ALLOWSENDBILL", false) == true )
			{
				ClsPayReceive.getInstance().NotifyTask();
			}
			return errCode;
		}

		//-------------------------------------------------------------------------
		public virtual string Get_strRspCount()
		{
			return strRspCount;
		}

		/// <summary>
		/// Counts goods rows flagged IsWoodPack = '1' under the application whose Inv_no matches.
		/// CHECK_OUT reads the Ciq_Out tables and CHECK_IN the Ciq_In tables; any other kind
		/// returns false without a query. Uses the shared rtst, so it must not run while another
		/// query on rtst is still open.
		/// </summary>
		private bool IsFindBill( string strDocKind, string strInvNo )
		{
			string sqlstr = "";
			if( strDocKind.Equals("CHECK_OUT") )
	 		    sqlstr = "SELECT count(*) from Ciq_Out_Apl_Goods where Single_no = "
	 		    		+"(select Single_no from Ciq_Out_Apl where Inv_no = '" + GlobalFunc.getSqlString( strInvNo ) + "') and IsWoodPack = '1'";
			else if( strDocKind.Equals("CHECK_IN") )
	 		    sqlstr = "SELECT count(*) from Ciq_In_Apl_Goods where Single_no = "
	 		    		+"(select Single_no from Ciq_In_Apl where Inv_no = '" + GlobalFunc.getSqlString( strInvNo ) + "') and IsWoodPack = '1'";
			if ( sqlstr.Equals("") ) return false;
			
			stmt.setCommandText( sqlstr );
			rtst = stmt.execute();
			int count = 0;
			if( !rtst.getEOF() )
			   count = rtst.getField(0).getInt();
			rtst.close();
			if( count > 0 )
			   return true;
			return false;
		}

	    /// <summary>
	    /// Returns the registration code of the application with that Inv_no: Reg_no for CHECK_OUT
	    /// and CHECK_IN, decl_reg_no from Ciq_Pack_Apl for CHECK_PACK. Returns "" when no row
	    /// matches.
	    /// </summary>
	    private string GetRegNo( string strDocKind, string strDocNo )
	    {
			string strReg_no="";
			string strsql="";

			if( strDocKind.Equals("CHECK_OUT") )
			    strsql = "SELECT Ciq_Out_Apl.Reg_no FROM Ciq_Out_Apl WHERE (((Ciq_Out_Apl.Inv_no)='" 
			              + GlobalFunc.getSqlString( strDocNo ) + "'))" ;
			if( strDocKind.Equals("CHECK_IN") )    
			    strsql = "SELECT Ciq_In_Apl.Reg_no FROM Ciq_In_Apl WHERE (((Ciq_In_Apl.Inv_no)='" 
			              + GlobalFunc.getSqlString( strDocNo ) + "'))" ;
			if( strDocKind.Equals("CHECK_PACK") )
			    strsql = "SELECT Ciq_Pack_Apl.decl_reg_no FROM Ciq_Pack_Apl WHERE (((Ciq_Pack_Apl.inv_no)='"
			              + GlobalFunc.getSqlString( strDocNo ) + "'))";
			  
			stmt.setCommandText( strsql );
			rtst = stmt.execute();
			if( !rtst.getEOF() )
			   strReg_no = rtst.getField(0).getString();
			rtst.close();

			return strReg_no;
		}
		//-------------------------------------------------------------------------------
		private void SetbCanSendFeeData()
		{
			// Local fallback check against the license. Example: balance "-5" and credit "10" give
			// -5 + 10 = 5 > 0, so fee data may be sent. An empty balance leaves the flag
			// unchanged. The flag is only ever set to true here, never back to false.
			string sfy = GlobalParam.getLicense().strBalance;
			if (!sfy.Equals("") )
			{
				double fy = double.Parse( sfy, CultureInfo.InvariantCulture ) ;
				if (fy > 0)
					bCanSendFeeData = true;
				else
				{
					sfy = GlobalParam.getLicense().strCredit;
					fy += double.Parse( sfy, CultureInfo.InvariantCulture );
					if (fy > 0)
					   bCanSendFeeData = true;
				}

			}
		}
		//-------------------------------------------------------------------------
		private int queryBillState(java.util.Vector vectDocKind)
		{
			// Tallies the document kinds per module. Example: CHECK_OUT, CHECK_OUT, CHECK_PACK
			// produce docKindSet "module10:2;module12:1;". Kinds other than the three listed are
			// ignored.
			int docKind_module10 = 0;
			int docKind_module11 = 0;
			int docKind_module12 = 0;
			for( int i=0; i<vectDocKind.size(); i++)
			{
				string strDocKind = (string)vectDocKind.elementAt(i);
				if( strDocKind.Equals("CHECK_OUT") )
					docKind_module10++;
				else if( strDocKind.Equals("CHECK_IN") )
					docKind_module11++;
				else if( strDocKind.Equals("CHECK_PACK") )
					docKind_module12++;
			}
			//----------------------------------------------------------

			string strCorpCode = GlobalParam.getLicense().strCorpCode.ToString();
			string strPassWord = GlobalFunc.getPrivateProfilestring( "RegInfo", "PassWord_Valid", GlobalParam.strRegFile );
			string docKindSet = "";
			if( docKind_module10 > 0 )
				docKindSet += "module10:" + docKind_module10 + ";";
			if( docKind_module11 > 0 )
				docKindSet += "module11:" + docKind_module11 + ";";
			if( docKind_module12 > 0 )
				docKindSet += "module12:" + docKind_module12 + ";";
			try{
				RemoteDataControlService rdcService = new RemoteDataControlService();
				rdcService.Url = GlobalParam.strFeeServiceUrl;
				rdcService.Timeout = GlobalParam.iWebServiceTimeOut * 2;
				string getBillState = rdcService.getBillState( strCorpCode, strPassWord, docKindSet );
				// The reply is ';'-separated and its first field is the result code. A reply
				// starting with "0" returns 0. Any other reply has fields 1 and 2 shown in the
				// error detail, so it needs at least three fields.
				string[] res = getBillState.Split(';');
				errCode = Convert.ToInt32( res[0] );
				if( !getBillState.StartsWith("0") )
				{
					errDetail = "\n剩余余额：" + res[1] + "\n提示信息：" + res[2];
					if( DispForm != null )
						DispForm.showError( errCode, errDetail, "访问计费服务器" );
	   			    return errCode;
				}

			    return errCode;
			}
			catch( Exception e){
				// Service unreachable: the result is -1005, unless the license balance and credit
				// allow local queueing, in which case it is 1004.
				System.Console.WriteLine( e.ToString() );
				errCode = -1005;
				if( bCanSendFeeData == false )
					SetbCanSendFeeData();
				if ( bCanSendFeeData == true )
					errCode = 1004;
				return errCode;
			}
		}
		//-------------------------------------------------------------------------
		public virtual int sendFeeData( string strModuleId, string strCORPPASS, string strBillId, string strBillNo, string strReceiveCode,
				                string strSendState, string strMail, string strOrgCode, string strAplname, string strReg_no,
				                string strApldate, string strContractno, string strTemp1, string strTemp2 )
		{
			// Blank org code and mail are looked up from the application and org tables.
			// GetOrgCode also refreshes the strAplname, strReg_no, strApldate and strContractno
			// fields, but the posts below use this method's parameters of the same names, not
			// those fields.
			if( strOrgCode.Trim().Equals("") )
				strOrgCode = GetOrgCode(strModuleId, strBillId );
		    if ( strMail.Trim().Equals("") )
			    strMail = GetOrgMail(strOrgCode);
			string strCorpCode  = GlobalParam.getLicense().strCorpCode.ToString();
			string strPassWord = "";
			// An empty stored password falls back to the one in the registration file.
			if( strCORPPASS.Equals("") )
			    strPassWord = GlobalFunc.getPrivateProfilestring( "RegInfo", "PassWord_Valid", GlobalParam.strRegFile );
			else
			    strPassWord = strCORPPASS;

			bool bInsertTmpFee = true;
			string strAplname2 = "";
			try{
				// Online path: the record is posted to the fee service. bInsertTmpFee stays true
				// only if every post succeeds, so the finally block queues the record after any
				// refusal.
				if (bCanSendFeeData == false){
					RemoteDataControlService rdcService = new RemoteDataControlService();
					rdcService.Url = GlobalParam.strFeeServiceUrl;
					rdcService.Timeout = GlobalParam.iWebServiceTimeOut * 2;
					strAplname2 = rdcService.postBillDatav2(strCorpCode, strPassWord, strModuleId, strBillId, strBillNo,
							strReceiveCode, strSendState, strMail, strOrgCode, strAplname, strReg_no, strApldate, strContractno);

					// One retry with the registration-file password when the reply contains "密码"
					// after its first character. This covers a queued record whose stored password
					// has since changed.
					if( !strAplname2.StartsWith("0") )
					{
						if( strAplname2.IndexOf("密码") > 0 )
						{
							strPassWord = GlobalFunc.getPrivateProfilestring( "RegInfo", "PassWord_Valid", GlobalParam.strRegFile );
							strAplname2 = rdcService.postBillDatav2(strCorpCode, strPassWord, strModuleId, strBillId, strBillNo,
									strReceiveCode, strSendState, strMail, strOrgCode, strAplname, strReg_no, strApldate, strContractno);
						}
					}
					if( !strAplname2.StartsWith("0") )
					{
						bInsertTmpFee = false;
						// Splits "code;detail". Example: "-2;some text" gives errCode -2 and
						// errDetail "some text". A reply with no ';' makes Substring throw, which
						// lands in the catch below. With no DispForm there is no early return, so
						// the module15 step can still run.
						int index = strAplname2.IndexOf(";", 0);
						string value = strAplname2.Substring(0, index);
						errCode = Convert.ToInt32(value);
						errDetail = strAplname2.Substring(index + 1);
						if( DispForm != null )
						{
							DispForm.showError( errCode, errDetail, "提交计费数据" );
							return errCode;
						}
					}
					// Second post of the same bill under module15; it happens only for module10
					// bills that exist in ciq_out_apl.
					if(bmodule15 == true && strModuleId.Equals("module10") && bCanSendToModue15(strBillId))
					{
						strAplname2 = rdcService.postBillDatav2(strCorpCode, strPassWord, "module15", strBillId, strBillNo,
								strReceiveCode, strSendState, strMail, strOrgCode, strAplname, strReg_no, strApldate, strContractno);
						if( !strAplname2.StartsWith("0") )
						{
							bInsertTmpFee = false;
							int index = strAplname2.IndexOf(";", 0);
							string value = strAplname2.Substring(0, index);
							errCode = Convert.ToInt32(value);
							errDetail = strAplname2.Substring(index + 1);
							if( DispForm != null ){
								DispForm.showError( errCode, errDetail, "提交计费数据" );
								return errCode;
							}
						}
					 }
				}
				else
				{
					// Offline path, taken once the local fallback has enabled it: the record goes
					// straight to the queue with code 1002. bInsertTmpFee stays true, so finally
					// does not insert it a second time.
					string sqlInsertOne = "INSERT INTO Ciqs_TMP_Fee (" +
							   " CORPCODE, CORPPASS, MODULEID, BILLID, BILLNO, RECEIVECODE, SENDSTATE,MAILADDRESS,ORGCODE,aplname,reg_no,apldate,contractno,temp1,temp2" +
							   ") VALUES('" + GlobalFunc.getSqlString( strCorpCode ) + "','" + GlobalFunc.getSqlString( strPassWord ) +
							   "','" + GlobalFunc.getSqlString( strModuleId )+ "','" + GlobalFunc.getSqlString( strBillId ) +
							   "','" + GlobalFunc.getSqlString( strBillNo ) + "','" + GlobalFunc.getSqlString( strReceiveCode ) +
							   "','" + GlobalFunc.getSqlString( strSendState ) + "','" + GlobalFunc.getSqlString( strMail ) + "','"
							   + GlobalFunc.getSqlString( strOrgCode ) + "','" +
							     GlobalFunc.getSqlString( strAplname ) + "','" +
							     GlobalFunc.getSqlString( strReg_no ) + "','" +
							     GlobalFunc.getSqlString( strApldate ) + "','" + 
							     GlobalFunc.getSqlString( strContractno ) + "','" + 
							     GlobalFunc.getSqlString( strTemp1 ) + "','" + 
							     GlobalFunc.getSqlString( strTemp2 ) + 
							   "')";
					stmt.setCommandText( sqlInsertOne );
					stmt.execute();
					errCode = 1002;
				}
				return errCode;
			}catch(Exception e){
				// On any exception the record is queued by finally. The result is 1003 when the
				// license allows local queueing; otherwise errCode keeps whatever value it held.
				System.Console.WriteLine( e.ToString() );
				bInsertTmpFee = false; // 发送数据计费失败
				if ( bCanSendFeeData == false )
					SetbCanSendFeeData();
				if ( bCanSendFeeData == true )
					errCode = 1003;
				return errCode;
			}
			finally{
				// Runs after every return above, including the error returns. Empty BILLNO and
				// RECEIVECODE are handed to getSqlString as null before the insert.
				if( bInsertTmpFee == false )
				{
					if( strBillNo.Equals("") ) strBillNo = null;
					if( strReceiveCode.Equals("") ) strReceiveCode = null;
					string sqlInsertOne = "INSERT INTO Ciqs_TMP_Fee (" +
					   " CORPCODE, CORPPASS, MODULEID, BILLID, BILLNO, RECEIVECODE, SENDSTATE,MAILADDRESS,ORGCODE,APLNAME,REG_NO,APLDATE,CONTRACTNO,temp1,temp2" +
					   ") VALUES('" + GlobalFunc.getSqlString( strCorpCode ) + "','" + GlobalFunc.getSqlString( strPassWord ) +
					   "','" + GlobalFunc.getSqlString( strModuleId )+ "','" + GlobalFunc.getSqlString( strBillId ) +
					   "','" + GlobalFunc.getSqlString( strBillNo ) + "','" + GlobalFunc.getSqlString( strReceiveCode ) +
					   "','" + GlobalFunc.getSqlString( strSendState ) + "','" + GlobalFunc.getSqlString( strMail ) + "','"
					   + GlobalFunc.getSqlString( strOrgCode ) + "','" +
					     GlobalFunc.getSqlString( strAplname ) + "','" +
					     GlobalFunc.getSqlString( strReg_no ) + "','" +
					     GlobalFunc.getSqlString( strApldate ) + "','" + 
					     GlobalFunc.getSqlString( strContractno ) + "','" + 
					     GlobalFunc.getSqlString( strTemp1 ) + "','" + 
					     GlobalFunc.getSqlString( strTemp2 ) + 
					   "')";
					stmt.setCommandText( sqlInsertOne );
					stmt.execute();
				}
			}
		}
		//-------------------------------------------------------------------------
		private bool bCanSendToModue15( string strSeqNo)
		{
			// True when at least one ciq_out_apl row has that Inv_no. No row, or any error, gives
			// false.
			bool bCanSend = false;
			string strSQL = "select count(*) from ciq_out_apl where Inv_no ='" + GlobalFunc.getSqlString( strSeqNo ) + "'";
			try{
				stmt.setCommandText( strSQL );
				rtst = stmt.execute();
				if( !rtst.getEOF() )
				{
					string accNums = rtst.getField(0).getString();
					if( accNums.Equals("0") ) bCanSend = false;
					else bCanSend = true;
				}
				rtst.close();
			}catch( Exception e ){
				System.Console.WriteLine( e.StackTrace );
			}
			return bCanSend;
		}
		//-------------------------------------------------------------------------
		private string GetOrgCode( string strModuleID, string strBillId )
		{
			// Looks up the inspection org code for a bill in the module's application table. Blank
			// inputs return "" without a query. The third column joins three codes, e.g.
			// "R1|C1|C2". Errors are printed and leave "" or whatever the last row gave.
			if( strBillId.Trim().Equals("") ||
					strModuleID.Trim().Equals("") ) return "";

			string tableName = "";
			if( strModuleID.Trim().Equals("module10") ) tableName = "Ciq_Out_Apl";
			else if( strModuleID.Trim().Equals("module11") ) tableName = "Ciq_In_Apl";
			else if( strModuleID.Trim().Equals("module12") ) tableName = "Ciq_Pack_Apl";
			string orgCode = "";
			//添加上申请名称、申请人、申请日期、合同协议号的标识
			string strSQL = "select Check_org_code,Apl_name,Reg_no +'|'+consignor_code+'|'+consignee_code ," +
					            "Apl_date,Contract_no from " + tableName +
					            " where Inv_no ='" + GlobalFunc.getSqlString( strBillId ) + "'";
			try{
				stmt.setCommandText( strSQL );
				rtst = stmt.execute();
				while( !rtst.getEOF() )
				{
					orgCode = rtst.getField(0).getString();
					if( orgCode == null ) orgCode = "";
					strAplname = rtst.getField(1).getString();
					if( strAplname == null ) strAplname = "";
					strReg_no = rtst.getField(2).getString();
					if( strReg_no == null ) strReg_no = "";
					strApldate = rtst.getField(3).getString();
					if( strApldate == null ) strApldate = "";
					strContractno = rtst.getField(4).getString();
					if( strContractno == null ) strContractno = "";
					rtst.moveNext();
				}
				rtst.close();
			}catch( Exception e ){
				System.Console.WriteLine( e.StackTrace );
			}
			return orgCode;
		}
		//-------------------------------------------------------------------------
		private string GetOrgMail( string strOrgCode )
		{
			// Returns the declaration mail of the org. The last matching row wins, and no row or
			// an error gives "".
			string strMail = "";
			string strSQL = "select Decl_Mail from CiqS_T_Org_Info where Org_Code ='" + GlobalFunc.getSqlString( strOrgCode ) + "'";
			try{
				stmt.setCommandText( strSQL );
				rtst = stmt.execute();
				while( !rtst.getEOF() )
				{
					strMail = rtst.getField(0).getString();
					if( strMail == null ) strMail = "";
					rtst.moveNext();
				}
				rtst.close();
			}catch( Exception e ){
				System.Console.WriteLine( e.StackTrace );
			}
			return strMail;
		}
		//-------------------------------------------------------------------------
		public virtual bool scanTableTempFee()
		{
			// Replays queued fee records, but only for service licenses; others return true at
			// once. rtst2 is used because sendFeeData and its lookups reuse rtst while this loop
			// is still reading.
			string strSQL;
	        int iRet = 0;
			if( GlobalParam.getLicense().strSoftwareType.ToString().Equals("1") )
			{
				try
				{
					strSQL = "SELECT ID, MODULEID, BILLID, BILLNO, RECEIVECODE, SENDSTATE,MAILADDRESS,ORGCODE,CORPPASS,aplname,reg_no,apldate,contractno,temp1,temp2 FROM Ciqs_TMP_Fee";
					stmt.setCommandText( strSQL );
					rtst2 = stmt.execute();
					while( !rtst2.getEOF() )
					{
						string strID = rtst2.getField(0).getString();
						if( strID == null ) strID = "";
						string strMODULEID = rtst2.getField(1).getString();
						if( strMODULEID == null ) strMODULEID = "";
						string strBILLID = rtst2.getField(2).getString();
						if( strBILLID == null ) strBILLID = "";
						string strBILLNO = rtst2.getField(3).getString();
						if( strBILLNO == null ) strBILLNO = "";
						string strRECEIVECODE = rtst2.getField(4).getString();
						if( strRECEIVECODE == null ) strRECEIVECODE = "";
						string strSENDSTATE = rtst2.getField(5).getString();
						if( strSENDSTATE == null ) strSENDSTATE = "";
						string strMAILADDRESS = rtst2.getField(6).getString();
						if( strMAILADDRESS == null ) strMAILADDRESS = "";
						string strORGCODE = rtst2.getField(7).getString();
						if( strORGCODE == null ) strORGCODE = "";
						string strCORPPASS = rtst2.getField(8).getString();
						if( strCORPPASS == null ) strCORPPASS = "";
						string strAplname = rtst2.getField(9).getString();
						if( strAplname == null ) strAplname = "";
						string strReg_no = rtst2.getField(10).getString();
						if( strReg_no == null ) strReg_no = "";
						string strApldate = rtst2.getField(11).getString();
						if( strApldate == null ) strApldate = "";
						string strContractno = rtst2.getField(12).getString();
						if( strContractno == null ) strContractno = "";
						string strTemp1 = rtst2.getField(13).getString();
						if( strTemp1 == null ) strTemp1 = "";
						string strTemp2 = rtst2.getField(14).getString();
						if( strTemp2 == null ) strTemp2 = "";
						// Once local queueing is enabled, the loop stops with success and the
						// remaining rows stay queued.
						if( bCanSendFeeData == false )
						{
							iRet = sendFeeData( strMODULEID, strCORPPASS, strBILLID, strBILLNO, strRECEIVECODE,
									strSENDSTATE, strMAILADDRESS, strORGCODE, strAplname, strReg_no, strApldate, strContractno, strTemp1, strTemp2 );
							// Only a 0 result deletes the row. A negative result stops the replay
							// with -1006 and a false return. Positive codes such as 1002 or 1003
							// leave the row in place and move on to the next.
							if( iRet == 0 )
							{
								strSQL = "DELETE * FROM Ciqs_TMP_Fee WHERE ID =" + strID;
								stmt.setCommandText( strSQL );
								stmt.execute();
							}
							else if(  iRet < 0 ) //这两种错误以外的错误立即停止发送
							{
								iRet = -1006;
								break;
							}
						}
						else
						{
							iRet = 0;
							break;
						}
						rtst2.moveNext();
					}
					rtst2.close();
					if( iRet == 0 )
						return true;
					else
						return false;
				}
				catch(Exception e)
				{
					System.Console.WriteLine( e.ToString() );
					// Any exception during the scan is shown as -1001 and reported as failure, so
					// ReceiveData aborts.
					if( DispForm != null )
						DispForm.showError( -1001, e.Message, "提交计费数据");
					return false;
				}
			}
			else {
				return true;
			}

		}
		public virtual void AlertMessage(string AlertType)
		{
			// A box appears only when the alert switch is "1", the license alert state is not "0",
			// and AlertType equals that state. Equipment licenses (type "0") show the service end
			// date; others show the balance.
			string AlerMsg="";
			if (GlobalParam.LicenseInfo.strAlertSwith.Equals("1")
					&& !GlobalParam.LicenseInfo.strAlertState.Equals("0"))
			{
				AlerMsg+="   "+GlobalParam.LicenseInfo.strAlertDesc;
				if (GlobalParam.LicenseInfo.strSoftwareType.Equals("0"))
					AlerMsg+="   服务到期日："+GlobalParam.LicenseInfo.strServiceDate;
				else
					AlerMsg+="   余额："+GlobalParam.LicenseInfo.strBalance;

				if (AlertType.Equals(GlobalParam.LicenseInfo.strAlertState))
				{
					System.Windows.Forms.MessageBox.Show(null, AlerMsg, "提示信息",
				            System.Windows.Forms.MessageBoxButtons.OK);
				}
			}
		}

		public partial class CommPackPost
		{
			 private string strLogFile;
			 private StreamWriter swLogWriter;
			 private string strSendUrl;
			 private string strFillUpUrl;
			 private string strIniFile;
			 private Command stmt;
			 private Recordset rtst;
			 private DlgCommInfo DispForm;
			 private CommSmtpPackPop3 parent;
			/// <summary>
			/// Both platform URLs come from PackUrl.ini under module10. An empty URL makes every
			/// post fail in postData with error 10011.
			/// </summary>
			public CommPackPost( CommSmtpPackPop3 parent, DlgCommInfo DispForm )
			{
			    this.parent = parent;
			    strLogFile = GlobalParam.getCurrentDir() + "\\module10";
			    swLogWriter = null;
			    strSendUrl = "";
			    strFillUpUrl = "";
			    strIniFile = GlobalParam.getCurrentDir() + "\\module10\\PackUrl.ini";
			    stmt = null;
			    rtst = null;
			    this.DispForm = null;
			   strSendUrl = GlobalFunc.getPrivateProfilestring( "PackUrl", "SendUrl", strIniFile );
			   strFillUpUrl = GlobalFunc.getPrivateProfilestring( "PackUrl", "FillUpUrl", strIniFile );
				stmt = new Command();
			    stmt.setActiveConnection( ClsDataBaseCheck.getConn() );

			   this.DispForm = DispForm;
			}
			public virtual void LogClose()
			{
				// Only a writer that has been opened is closed; while swLogWriter is null this
				// does nothing.
				if( swLogWriter != null) swLogWriter.Close();
			}

			public virtual void WriterLog(string strTxt)
			{
			}

			public virtual int SendData( string strMessage, string strDocKind )
			{
			   // Posts prepared XML to SendUrl as Base64 of its GB2312 bytes. An empty reply gives
			   // -1; otherwise the decoded reply decides 0 or -1 through parseRsp. A reply that is
			   // not Base64 makes Convert.FromBase64String throw a FormatException, which this
			   // method does not catch.
			   string strRetData = postData(strSendUrl, getToBase64( strMessage.Trim() ) );
			   if( strRetData.Trim().Equals("") ) return -1;
			   if( parseRsp(getFromBase64( strRetData ), strDocKind) ) return 0;
			   return -1;
			}

			/**
			 * 把回执单号先改成XML形式
			 * @param strReg_no            待录入回执的委托方代码
			 * @param strInv_No            待录入回执的报检号
			 * @param strDocKind           报检类型 CHECK_OUT 出口，CHECK_IN 入口
			 * @param strCorpName          报检单位名称
			 * @param strOrgCode           报检出入境局
			 * @param strDeclNO            报检单号
			 */
			public virtual int SendData( string strReg_no, string strInv_No, string strDocKind, string strCorpName, string strOrgCode, string strDeclNO )
			{
				// A missing company name is taken from the application's Apl_name.
				if( strCorpName.Equals("") )
					strCorpName = GetConsignor( strDocKind, strInv_No );	//--Consignor

				XmlDocument doc=new XmlDocument();
				// The declared GB2312 encoding matches the bytes getToBase64 produces from
				// OuterXml.
				XmlDeclaration declaration= doc.CreateXmlDeclaration("1.0","GB2312",null);
				doc.AppendChild(declaration);
				XmlElement element= doc.CreateElement("wood_hx");

				string prefix = GlobalParam.getPrefix();

				XmlElement elementDeclGetNo = doc.CreateElement("decl_get_no");

				string strReqNo = "";

				// Request number = reg code + I/E + prefix + Inv_no, upper-cased. Example: "r1",
				// CHECK_OUT, prefix "X", "ab01" give "R1EXAB01". Any other kind leaves decl_get_no
				// empty.
				if( strDocKind.Trim().Equals("CHECK_IN") )
					strReqNo = strReg_no + "I" + prefix + strInv_No;
				else if( strDocKind.Trim().Equals("CHECK_OUT") )
					strReqNo = strReg_no + "E" + prefix + strInv_No;

				elementDeclGetNo.AppendChild(doc.CreateTextNode(strReqNo.ToUpper()) );

				XmlElement elementDeclRegNo = doc.CreateElement("decl_reg_no");
				elementDeclRegNo.AppendChild(doc.CreateTextNode(strReg_no));

				XmlElement elementEntName = doc.CreateElement("ent_name");
				elementEntName.AppendChild(doc.CreateTextNode(strCorpName));

				XmlElement elementDeclNo = doc.CreateElement("decl_no");
				elementDeclNo.AppendChild(doc.CreateTextNode(strDeclNO));

				XmlElement elementOrgCode = doc.CreateElement("org_code");
				elementOrgCode.AppendChild(doc.CreateTextNode(strOrgCode));

				// Children are appended in the fixed order the platform's wood_hx element receives
				// them.
				element.AppendChild(elementDeclGetNo);
				element.AppendChild(elementDeclRegNo);
				element.AppendChild(elementEntName);
				element.AppendChild(elementDeclNo);
				element.AppendChild(elementOrgCode);

				doc.AppendChild(element);

				// Same encode, post, decode and parse chain as the message overload, but aimed at
				// FillUpUrl.
				string strRetData = postData(strFillUpUrl, getToBase64( doc.OuterXml ) );
				if( strRetData.Trim().Equals("") ) return -1;
				if( parseRsp(getFromBase64( strRetData ), strDocKind) ) return 0;
				return -1;
			}

			//-------------------------------------------------------------------------
			/// <summary>
			/// The platform's answer, &lt;result&gt;&lt;code&gt;..&lt;/code&gt;&lt;message&gt;..&lt;/message&gt;&lt;/result&gt;: true
			/// for code 0, otherwise its message goes to the dialog.
			/// </summary>
			private bool parseRsp(string strRsp, string strDocKind)
			{
				string strCode = "";
				// Starts from the raw reply, so text that is not XML is still shown as the error
				// message.
				string strMessage = strRsp;
				try
				{
					XmlDocument doc = new XmlDocument();
					// With no resolver, loading the reply does not fetch external DTDs or
					// entities.
					doc.XmlResolver = null;
					doc.LoadXml( strRsp );
					XmlNode node = doc.SelectSingleNode( "result/code" );
					strCode = node == null ? "" : node.InnerText.Trim();
					node = doc.SelectSingleNode( "result/message" );
					strMessage = node == null ? "" : node.InnerText;
				}
				catch( XmlException )
				{
				}
				// Only the exact text "0" succeeds. Example: "00" parses to 0 but is not "0", so
				// it is shown as -1; a missing or non-numeric code is also shown as -1; code "7"
				// is shown as 7.
				if( strCode.Equals("0") )
					return true;
				int nCode;
				if( !int.TryParse( strCode, out nCode ) || nCode == 0 )
					nCode = -1;
				if( DispForm != null )
					DispForm.showError( nCode, strMessage, "木质包装报检(" + strDocKind + ")" );
				return false;
			}

			/// <summary>
			/// Posts a bill's wood-package XML; once the platform takes it, the outbox row's copy
			/// is cleared.
			/// </summary>
			public virtual int PostWoodPack( string strInvNo, string strDocKind, string strWoodPackXml )
			{
				// The outbox copy is cleared only after the platform accepts the post, so a
				// refused post can be sent again from the same data.
				int nRet = SendData( strWoodPackXml, strDocKind );
				if( nRet == 0 )
					DeleteWoodPackXml( strInvNo, strDocKind );
				if( DispForm != null )
					DispForm.showMessage( "单据" + strInvNo + "木质包装报检数据发送" + ( nRet == 0 ? "成功" : "失败" ) );
				return nRet;
			}

			private void DeleteWoodPackXml( string strInvNo, string strDocKind )
			{
				// Empties WoodPackXml for every outbox row with that business id and document
				// kind.
				string strSql = "update COMM_INFOSMTPPOP3 set WoodPackXml ='' where BUSINESSID = '" + GlobalFunc.getSqlString( strInvNo ) + "' and BusinessDocKind= '" + GlobalFunc.getSqlString( strDocKind ) + "'";
				stmt.setCommandText(strSql);
				stmt.executeUpdate();
			}
			//-------------------------------------------------------------------------
			private string postData( string strUrl, string strPostData )
			{
				string strRetProMsage = "";
				// An empty URL or empty payload returns "" without a request; callers turn that
				// into -1.
				if( strUrl.Equals("") || strPostData.Equals("") )
				{
					if( DispForm != null )
						DispForm.showError(10011, "木质包装报检Url地址为空，或者报检数据为空，发送失败。", "通讯出错" );
					WriterLog("木质包装报检Url地址为空，或者报检数据为空，发送失败。");
					return "";
				}
				MyHttpConnection conn=new MyHttpConnection();
				// The payload is sent as GB2312 bytes but the reply is decoded with the system
				// default code page. A null or empty reply stays "".
				byte[] strData = conn.POST4Pack(strUrl,Encoding.GetEncoding("GB2312").GetBytes( strPostData )  );
				if( strData != null && strData.Length>0 )
				  strRetProMsage = Encoding.Default.GetString( strData, 0, strData.Length );
				return strRetProMsage;
			}
			//-------------------------------------------------------------------------
			private string getToBase64( string Msg)
			{
				return Convert.ToBase64String(Encoding.GetEncoding("GB2312").GetBytes( Msg ) );
			}
			//-------------------------------------------------------------------------
			private string getFromBase64( string Msg )
			{
				return Encoding.GetEncoding("GB2312").GetString( Convert.FromBase64String( Msg ) );
			}
			//-------------------------------------------------------------------------
			private string GetConsignor( string strDocKind, string strDocNo )
			{
				// Returns the Apl_name of a CHECK_OUT or CHECK_IN application, or "" when no row
				// matches.
				string strConsignor="";
				string strsql="";

				if( strDocKind.Equals("CHECK_OUT") )
				  strsql = "SELECT Ciq_Out_Apl.Apl_name FROM Ciq_Out_Apl WHERE (((Ciq_Out_Apl.Inv_no)='" +
				           GlobalFunc.getSqlString( strDocNo ) + "'))" ;
				if( strDocKind.Equals("CHECK_IN") )
				  strsql = "SELECT Ciq_In_Apl.Apl_name FROM Ciq_In_Apl WHERE (((Ciq_In_Apl.Inv_no)='" +
				           GlobalFunc.getSqlString( strDocNo ) + "'))" ;

				stmt.setCommandText( strsql );
				rtst = stmt.execute();
				if( !rtst.getEOF() )
				   strConsignor = rtst.getField(0).getString();
				rtst.close();

				return strConsignor;
			}
		}

		public virtual int InitComm()
		{
			// Only a successful init copies the POP3 settings, so a failed one leaves ReceiveData
			// on the default connection fields.
			errCode = mail.InitComm();
			if( errCode == 0 )
				mail.CopyPop3Settings( out strPop3Ip, out nPop3Port, out strUser, out strPass, out nTimeOut, out bApop, out bPop3SSL, out isKeyAuth );
			return errCode;
		}

		public virtual int SendData()
		{
			// The onBillSent callback wired in the constructor fires from within this call for
			// each sent bill.
			return mail.SendData();
		}

		private int DownloadList( CommPop3 commPop3 )
		{
			return mail.DownloadList( commPop3 );
		}

		private int DownloadData( CommPop3 commPop3 )
		{
			return mail.DownloadData( commPop3 );
		}

		private int HandleRecvList( CommPop3 commPop3 )
		{
			// errDetail is copied so ReceiveData can report this step's failure through this
			// class.
			errCode = mail.HandleRecvList( commPop3 );
			errDetail = mail.errDetail;
			return errCode;
		}

		private void ClearRecvList()
		{
			mail.ClearRecvList();
		}

		private int HandleRecvData()
		{
			// strRspCount is refreshed here so Get_strRspCount reflects the latest run.
			errCode = mail.HandleRecvData();
			strRspCount = mail.Get_strRspCount();
			return errCode;
		}

		/// <summary>
		/// A sent bill whose goods hold wood packaging, or whose outbox row has WoodPackXml,
		/// posts that XML to the wood-package platform; a refused post keeps the row.
		/// </summary>
		private bool PostWoodPack( string strDocKind, string strInvNo, string strWoodPackXml )
		{
			// Returns true when there is nothing to post or no poster exists, so only an actual
			// refused post reports false. Note the swapped argument order for
			// CommPackPost.PostWoodPack.
			if( packPost != null && ( IsFindBill( strDocKind, strInvNo ) || !strWoodPackXml.Equals("") ) )
				return packPost.PostWoodPack( strInvNo, strDocKind, strWoodPackXml ) == 0;
			return true;
		}

		/// <summary>
		/// A receipt that gives a declaration number for a bill with wood packaging posts the
		/// fill-up of that number.
		/// </summary>
		private void PostFillUp( string strDocKind, string strInvNo, string strDeclNo )
		{
			// GetOrgCode maps the document kind to its module table and also refreshes the
			// application fields. The company name is passed empty, so SendData looks it up
			// itself.
			if( packPost == null || !IsFindBill( strDocKind, strInvNo ) )
				return;
			string strOrgCode = GetOrgCode( CommBill.getModuleID( strDocKind ), strInvNo );
			int nRet = packPost.SendData( GetRegNo( strDocKind, strInvNo ), strInvNo, strDocKind, "", strOrgCode, strDeclNo );
			if( DispForm != null )
				DispForm.showMessage( "单据" + strInvNo + "木质包装报检号回填" + ( nRet == 0 ? "成功" : "失败" ) );
		}
	}
}
