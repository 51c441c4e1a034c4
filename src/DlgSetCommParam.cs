/*
 * Edits one module's communication settings for one of three types, picked by cobCommType index:
 * mail over SMTP/POP3 (0) or one of two web-service platforms (1 and 2). The constructor connects
 * a shared Command, removes the tpDepute tab and calls initData. initData fills the three template
 * lists from Comm_ConfigTemplate by AgreementID and loads the module's saved CommParam into the
 * fields. Picking a template copies its servers or URLs into the fields, and picking a type
 * enables only the matching tab. On OK, checkData validates the active type and records its code,
 * template name and URLs, which btnOk_Click then saves as a CommParam.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.ms.win32;

namespace telberix
{
	public partial class DlgSetCommParam : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl MainTabbedPane;
		private System.Windows.Forms.TabPage MainPanel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox txtSmtp;
		private System.Windows.Forms.Label lblSmtp;
		private System.Windows.Forms.TextBox txtSmtpPort;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox cbSmtpEsmtp;
		private System.Windows.Forms.CheckBox cbSmtpSSL;
		private System.Windows.Forms.TextBox txtPop3;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtPop3Port;
		private System.Windows.Forms.Label label4;	
		private System.Windows.Forms.CheckBox cbPop3Encry;
		private System.Windows.Forms.CheckBox cbPop3SSL;	
		/// <summary>
		/// Shared command on the connection from ClsDataBaseCheck.getConn(). Every query in this
		/// dialog reuses it by setting new command text before executing.
		/// </summary>
		private com.ms.wfc.data.Command stmt = null;	
		/// <summary>
		/// Record set of the latest query. Each method that runs a query closes it after reading,
		/// before another query reuses stmt.
		/// </summary>
		private com.ms.wfc.data.Recordset rtst = null;
		private System.Windows.Forms.ComboBox comboBoxConfigTemp;
		private System.Windows.Forms.CheckBox cbUseWebService;
		private System.Windows.Forms.TabPage ServicePage;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.TextBox txtJabberPass;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox txtJabberUser;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox txtJabberPort;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox txtJabberServerIP;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.ComboBox cbxServiceOrgCode;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TabPage tpDepute;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox cbxDepute;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.ComboBox cobCommType;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.ComboBox cbxAllDeclServer;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button btnSmtpTest;
		private System.Windows.Forms.TextBox txtMailboxPass;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtMailboxUser;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtMailboxAddr;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.CheckBox cbkHangUp;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox txtAutoComm;
		private System.Windows.Forms.TextBox txtTimeout;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.CheckBox chkUseDepute;
		private System.Windows.Forms.Label lblShowInfo;
		private System.Windows.Forms.TabPage tabHttp;
		private System.Windows.Forms.GroupBox gbHttp;
		private System.Windows.Forms.TextBox txtPassWord;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label18;		
		private System.Windows.Forms.ComboBox cobHttp;
		private System.Windows.Forms.Label label20;
		private bool	bDepute = false;
		private string strIsMixDeclare = "";
		private System.Windows.Forms.GroupBox gbDex;
		private System.Windows.Forms.RadioButton rbtRiDex;
		private System.Windows.Forms.RadioButton rbtPDex;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.CheckBox checkBoxKeyAuth;
		private System.Windows.Forms.CheckBox checkBoxSign;
		private System.Windows.Forms.GroupBox groupBox12;
		private System.Windows.Forms.Label lblRHWeb;
		private System.Windows.Forms.GroupBox groupBox13;
		private System.Windows.Forms.TextBox txtServerPort;
		private System.Windows.Forms.TextBox txtClientPass;
		private System.Windows.Forms.TextBox txtServerAddress;
		private System.Windows.Forms.TextBox txtClientName;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label lblServerName;
		/// <summary>
		/// Type code "0", "1" or "2". cobCommType_SelectedIndexChanged sets it and checkData sets
		/// it again, and btnOk_Click saves it as CommType.
		/// </summary>
		private string strIsWebservice = "";
		private System.Windows.Forms.ComboBox comboxRH;
		private System.Windows.Forms.GroupBox groupBoxRHAddress;
		private System.Windows.Forms.Label lblRHSend;
		private System.Windows.Forms.Label lblRHRecieve;
		private System.Windows.Forms.TextBox txtRHSend;
		private System.Windows.Forms.TextBox txtRHRecieve;
		private System.Windows.Forms.GroupBox groupBox11;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.TextBox txtItownsRecieve;
		private System.Windows.Forms.TextBox txtItownsSend;
		/// <summary>
		/// Send and receive URLs are set only by checkData for types 1 and 2. For type 0 they keep
		/// whatever an earlier checkData call left in them.
		/// </summary>
		private string strWebserviceSendURL = "";
		private string strWebserviceReceiveUrl = "";
		/// <summary>
		/// Name of the chosen template, taken by checkData from the list of the active type. It is
		/// saved as Platform, and initData uses it to reselect the list item.
		/// </summary>
		private string strPlatfrom = "";
		private System.Windows.Forms.CheckBox chkBoxRH;
		private string strCorpCode = "";		
		private string strCorpCodePwd = "";
		private System.Windows.Forms.Button btnGetAccount;
		private System.Windows.Forms.Button btnReconnect;
		private System.Windows.Forms.Button btnProxy;
		/// <summary>
		/// Copy of the receiver ID that InitIrdexConfigToUI loaded.
		/// </summary>
		private string globleCommServerName="";
		private System.Windows.Forms.Button SynParameterButton;
		/// <summary>
		/// Module ID passed to the constructor. It becomes ModuleID on save and is handed to the
		/// copy dialog.
		/// </summary>
		private string strDocType = "";
		/// <summary>
		/// Public so that it can be set from outside. SynParameterButton_Click reloads all fields
		/// from this module ID after the copy dialog, which is given this form, closes.
		/// </summary>
		public string copymoduleid = "";		
		private System.Windows.Forms.Button btnSelectIrdexAccount;
		private System.Windows.Forms.TextBox txtServerName;
		public string strIrdexGovMail = "";
		private string strRH_OrgCode = "";
		private string strAllOrgCode = "";
		/// <summary>
		/// InitializeComponent must run first because initData fills the controls it creates, and
		/// stmt must be connected before initData queries.
		/// </summary>
		public DlgSetCommParam(string DocType)
		{			
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			stmt = new com.ms.wfc.data.Command();
			
			stmt.setActiveConnection(ClsDataBaseCheck.getConn());
			strDocType = DocType;
			// With this page removed, the tab control holds exactly three pages, which the modulo
			// 3 in the F5 handler relies on.
			this.MainTabbedPane.TabPages.Remove(this.tpDepute);
			this.initData(DocType);
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.MainTabbedPane = new System.Windows.Forms.TabControl();
            this.MainPanel = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cbkHangUp = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.txtAutoComm = new System.Windows.Forms.TextBox();
            this.txtTimeout = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxConfigTemp = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnSmtpTest = new System.Windows.Forms.Button();
            this.txtMailboxPass = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtMailboxUser = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtMailboxAddr = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbUseWebService = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbPop3Encry = new System.Windows.Forms.CheckBox();
            this.cbPop3SSL = new System.Windows.Forms.CheckBox();
            this.txtPop3Port = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPop3 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbSmtpEsmtp = new System.Windows.Forms.CheckBox();
            this.cbSmtpSSL = new System.Windows.Forms.CheckBox();
            this.txtSmtpPort = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSmtp = new System.Windows.Forms.TextBox();
            this.lblSmtp = new System.Windows.Forms.Label();
            this.chkUseDepute = new System.Windows.Forms.CheckBox();
            this.tabHttp = new System.Windows.Forms.TabPage();
            this.label19 = new System.Windows.Forms.Label();
            this.txtPassWord = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.groupBoxRHAddress = new System.Windows.Forms.GroupBox();
            this.txtRHRecieve = new System.Windows.Forms.TextBox();
            this.txtRHSend = new System.Windows.Forms.TextBox();
            this.lblRHRecieve = new System.Windows.Forms.Label();
            this.lblRHSend = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.lblRHWeb = new System.Windows.Forms.Label();
            this.comboxRH = new System.Windows.Forms.ComboBox();
            this.chkBoxRH = new System.Windows.Forms.CheckBox();
            this.gbHttp = new System.Windows.Forms.GroupBox();
            this.cobHttp = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.ServicePage = new System.Windows.Forms.TabPage();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.txtItownsRecieve = new System.Windows.Forms.TextBox();
            this.txtItownsSend = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.txtJabberPass = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtJabberUser = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtJabberPort = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtJabberServerIP = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.cbxServiceOrgCode = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tpDepute = new System.Windows.Forms.TabPage();
            this.btnReconnect = new System.Windows.Forms.Button();
            this.btnProxy = new System.Windows.Forms.Button();
            this.btnGetAccount = new System.Windows.Forms.Button();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.btnSelectIrdexAccount = new System.Windows.Forms.Button();
            this.txtServerName = new System.Windows.Forms.TextBox();
            this.lblServerName = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.txtServerPort = new System.Windows.Forms.TextBox();
            this.txtClientPass = new System.Windows.Forms.TextBox();
            this.txtServerAddress = new System.Windows.Forms.TextBox();
            this.txtClientName = new System.Windows.Forms.TextBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.cbxAllDeclServer = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cbxDepute = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.gbDex = new System.Windows.Forms.GroupBox();
            this.rbtPDex = new System.Windows.Forms.RadioButton();
            this.rbtRiDex = new System.Windows.Forms.RadioButton();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.SynParameterButton = new System.Windows.Forms.Button();
            this.checkBoxKeyAuth = new System.Windows.Forms.CheckBox();
            this.checkBoxSign = new System.Windows.Forms.CheckBox();
            this.lblShowInfo = new System.Windows.Forms.Label();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.cobCommType = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.MainTabbedPane.SuspendLayout();
            this.MainPanel.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabHttp.SuspendLayout();
            this.groupBoxRHAddress.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.gbHttp.SuspendLayout();
            this.ServicePage.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.tpDepute.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.gbDex.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainTabbedPane
            // 
            this.MainTabbedPane.Controls.Add(this.MainPanel);
            this.MainTabbedPane.Controls.Add(this.ServicePage);
            this.MainTabbedPane.Controls.Add(this.tabHttp);
            this.MainTabbedPane.Controls.Add(this.tpDepute);
            this.MainTabbedPane.ItemSize = new System.Drawing.Size(108, 22);
            this.MainTabbedPane.Location = new System.Drawing.Point(11, 76);
            this.MainTabbedPane.Name = "MainTabbedPane";
            this.MainTabbedPane.SelectedIndex = 0;
            this.MainTabbedPane.Size = new System.Drawing.Size(461, 304);
            this.MainTabbedPane.TabIndex = 0;
            // 
            // MainPanel
            // 
            this.MainPanel.Controls.Add(this.label1);
            this.MainPanel.Controls.Add(this.groupBox4);
            this.MainPanel.Controls.Add(this.comboBoxConfigTemp);
            this.MainPanel.Controls.Add(this.groupBox3);
            this.MainPanel.Controls.Add(this.cbUseWebService);
            this.MainPanel.Controls.Add(this.groupBox2);
            this.MainPanel.Controls.Add(this.groupBox1);
            this.MainPanel.Controls.Add(this.chkUseDepute);
            this.MainPanel.Location = new System.Drawing.Point(4, 26);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new System.Drawing.Size(453, 274);
            this.MainPanel.TabIndex = 0;
            this.MainPanel.Text = "信城通SMTP/POP3设置 ";
            this.MainPanel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "通信参数模板：";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cbkHangUp);
            this.groupBox4.Controls.Add(this.label14);
            this.groupBox4.Controls.Add(this.label13);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.txtAutoComm);
            this.groupBox4.Controls.Add(this.txtTimeout);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Location = new System.Drawing.Point(14, 194);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(422, 66);
            this.groupBox4.TabIndex = 12;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "时间设置";
            // 
            // cbkHangUp
            // 
            this.cbkHangUp.Location = new System.Drawing.Point(16, 39);
            this.cbkHangUp.Name = "cbkHangUp";
            this.cbkHangUp.Size = new System.Drawing.Size(136, 25);
            this.cbkHangUp.TabIndex = 12;
            this.cbkHangUp.Text = "通讯完毕后挂断拨号";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(196, 43);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(41, 12);
            this.label14.TabIndex = 11;
            this.label14.Text = "分钟。";
            this.label14.Visible = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(16, 43);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(125, 12);
            this.label13.TabIndex = 9;
            this.label13.Text = "自动通讯的间隔时间为";
            this.label13.Visible = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(196, 21);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(101, 12);
            this.label10.TabIndex = 5;
            this.label10.Text = "秒终止本次通讯。";
            // 
            // txtAutoComm
            // 
            this.txtAutoComm.Location = new System.Drawing.Point(146, 39);
            this.txtAutoComm.MaxLength = 2;
            this.txtAutoComm.Name = "txtAutoComm";
            this.txtAutoComm.Size = new System.Drawing.Size(42, 21);
            this.txtAutoComm.TabIndex = 10;
            this.txtAutoComm.Visible = false;
            // 
            // txtTimeout
            // 
            this.txtTimeout.Location = new System.Drawing.Point(146, 19);
            this.txtTimeout.MaxLength = 2;
            this.txtTimeout.Name = "txtTimeout";
            this.txtTimeout.Size = new System.Drawing.Size(42, 21);
            this.txtTimeout.TabIndex = 4;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(16, 21);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(125, 12);
            this.label9.TabIndex = 3;
            this.label9.Text = "数据传输不畅时，等待";
            // 
            // comboBoxConfigTemp
            // 
            this.comboBoxConfigTemp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConfigTemp.Location = new System.Drawing.Point(107, 10);
            this.comboBoxConfigTemp.Name = "comboBoxConfigTemp";
            this.comboBoxConfigTemp.Size = new System.Drawing.Size(141, 20);
            this.comboBoxConfigTemp.TabIndex = 7;
            this.comboBoxConfigTemp.SelectedValueChanged += new System.EventHandler(this.comboBoxConfigTemp_SelectedValueChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnSmtpTest);
            this.groupBox3.Controls.Add(this.txtMailboxPass);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.txtMailboxUser);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.txtMailboxAddr);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Location = new System.Drawing.Point(14, 118);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(422, 68);
            this.groupBox3.TabIndex = 11;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "企业帐号";
            // 
            // btnSmtpTest
            // 
            this.btnSmtpTest.Location = new System.Drawing.Point(330, 38);
            this.btnSmtpTest.Name = "btnSmtpTest";
            this.btnSmtpTest.Size = new System.Drawing.Size(64, 23);
            this.btnSmtpTest.TabIndex = 9;
            this.btnSmtpTest.Text = "测试";
            this.btnSmtpTest.Click += new System.EventHandler(this.btnSmtpTest_Click);
            // 
            // txtMailboxPass
            // 
            this.txtMailboxPass.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtMailboxPass.Location = new System.Drawing.Point(66, 40);
            this.txtMailboxPass.MaxLength = 100;
            this.txtMailboxPass.Name = "txtMailboxPass";
            this.txtMailboxPass.PasswordChar = '*';
            this.txtMailboxPass.Size = new System.Drawing.Size(124, 21);
            this.txtMailboxPass.TabIndex = 8;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(28, 42);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 12);
            this.label8.TabIndex = 7;
            this.label8.Text = "密码：";
            // 
            // txtMailboxUser
            // 
            this.txtMailboxUser.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtMailboxUser.Location = new System.Drawing.Point(270, 14);
            this.txtMailboxUser.MaxLength = 100;
            this.txtMailboxUser.Name = "txtMailboxUser";
            this.txtMailboxUser.Size = new System.Drawing.Size(128, 21);
            this.txtMailboxUser.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(230, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 5;
            this.label7.Text = "账号：";
            // 
            // txtMailboxAddr
            // 
            this.txtMailboxAddr.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtMailboxAddr.Location = new System.Drawing.Point(66, 16);
            this.txtMailboxAddr.MaxLength = 100;
            this.txtMailboxAddr.Name = "txtMailboxAddr";
            this.txtMailboxAddr.Size = new System.Drawing.Size(124, 21);
            this.txtMailboxAddr.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(4, 20);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 3;
            this.label6.Text = "邮箱地址：";
            // 
            // cbUseWebService
            // 
            this.cbUseWebService.Location = new System.Drawing.Point(16, 306);
            this.cbUseWebService.Name = "cbUseWebService";
            this.cbUseWebService.Size = new System.Drawing.Size(160, 24);
            this.cbUseWebService.TabIndex = 10;
            this.cbUseWebService.Text = "启用WebService通信方式";
            this.cbUseWebService.Visible = false;
            this.cbUseWebService.CheckedChanged += new System.EventHandler(this.cbUseWebService_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbPop3Encry);
            this.groupBox2.Controls.Add(this.cbPop3SSL);
            this.groupBox2.Controls.Add(this.txtPop3Port);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.txtPop3);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Location = new System.Drawing.Point(236, 41);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(200, 68);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "接收邮件服务器(POP3)";
            // 
            // cbPop3Encry
            // 
            this.cbPop3Encry.Checked = true;
            this.cbPop3Encry.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPop3Encry.Enabled = false;
            this.cbPop3Encry.Location = new System.Drawing.Point(240, 76);
            this.cbPop3Encry.Name = "cbPop3Encry";
            this.cbPop3Encry.Size = new System.Drawing.Size(100, 18);
            this.cbPop3Encry.TabIndex = 8;
            this.cbPop3Encry.Text = "使用口令加密";
            // 
            // cbPop3SSL
            // 
            this.cbPop3SSL.AutoCheck = false;
            this.cbPop3SSL.Enabled = false;
            this.cbPop3SSL.Location = new System.Drawing.Point(40, 82);
            this.cbPop3SSL.Name = "cbPop3SSL";
            this.cbPop3SSL.Size = new System.Drawing.Size(136, 18);
            this.cbPop3SSL.TabIndex = 7;
            this.cbPop3SSL.Text = "使用安全连接(SSL)";
            // 
            // txtPop3Port
            // 
            this.txtPop3Port.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtPop3Port.Location = new System.Drawing.Point(56, 40);
            this.txtPop3Port.Name = "txtPop3Port";
            this.txtPop3Port.Size = new System.Drawing.Size(128, 21);
            this.txtPop3Port.TabIndex = 6;
            this.txtPop3Port.Enter += new System.EventHandler(this.Enter);
            this.txtPop3Port.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown);
            this.txtPop3Port.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSmtpPort_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 42);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 5;
            this.label4.Text = "端口：";
            // 
            // txtPop3
            // 
            this.txtPop3.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtPop3.Location = new System.Drawing.Point(56, 16);
            this.txtPop3.MaxLength = 100;
            this.txtPop3.Name = "txtPop3";
            this.txtPop3.Size = new System.Drawing.Size(128, 21);
            this.txtPop3.TabIndex = 4;
            this.txtPop3.Enter += new System.EventHandler(this.Enter);
            this.txtPop3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown);
            this.txtPop3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSmtp_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "地址：";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbSmtpEsmtp);
            this.groupBox1.Controls.Add(this.cbSmtpSSL);
            this.groupBox1.Controls.Add(this.txtSmtpPort);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtSmtp);
            this.groupBox1.Controls.Add(this.lblSmtp);
            this.groupBox1.Location = new System.Drawing.Point(14, 41);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(206, 68);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "发送邮件服务器(SMTP)";
            // 
            // cbSmtpEsmtp
            // 
            this.cbSmtpEsmtp.Checked = true;
            this.cbSmtpEsmtp.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSmtpEsmtp.Enabled = false;
            this.cbSmtpEsmtp.Location = new System.Drawing.Point(228, 79);
            this.cbSmtpEsmtp.Name = "cbSmtpEsmtp";
            this.cbSmtpEsmtp.Size = new System.Drawing.Size(112, 18);
            this.cbSmtpEsmtp.TabIndex = 8;
            this.cbSmtpEsmtp.Text = "使用身份验证";
            // 
            // cbSmtpSSL
            // 
            this.cbSmtpSSL.Enabled = false;
            this.cbSmtpSSL.Location = new System.Drawing.Point(41, 77);
            this.cbSmtpSSL.Name = "cbSmtpSSL";
            this.cbSmtpSSL.Size = new System.Drawing.Size(135, 18);
            this.cbSmtpSSL.TabIndex = 7;
            this.cbSmtpSSL.Text = "使用安全连接(SSL)";
            // 
            // txtSmtpPort
            // 
            this.txtSmtpPort.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtSmtpPort.Location = new System.Drawing.Point(68, 40);
            this.txtSmtpPort.MaxLength = 4;
            this.txtSmtpPort.Name = "txtSmtpPort";
            this.txtSmtpPort.Size = new System.Drawing.Size(122, 21);
            this.txtSmtpPort.TabIndex = 6;
            this.txtSmtpPort.Enter += new System.EventHandler(this.Enter);
            this.txtSmtpPort.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown);
            this.txtSmtpPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSmtpPort_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(26, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "端口：";
            // 
            // txtSmtp
            // 
            this.txtSmtp.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtSmtp.Location = new System.Drawing.Point(68, 16);
            this.txtSmtp.MaxLength = 100;
            this.txtSmtp.Name = "txtSmtp";
            this.txtSmtp.Size = new System.Drawing.Size(122, 21);
            this.txtSmtp.TabIndex = 4;
            this.txtSmtp.Enter += new System.EventHandler(this.Enter);
            this.txtSmtp.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown);
            this.txtSmtp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSmtp_KeyPress);
            // 
            // lblSmtp
            // 
            this.lblSmtp.AutoSize = true;
            this.lblSmtp.Location = new System.Drawing.Point(26, 18);
            this.lblSmtp.Name = "lblSmtp";
            this.lblSmtp.Size = new System.Drawing.Size(41, 12);
            this.lblSmtp.TabIndex = 3;
            this.lblSmtp.Text = "地址：";
            // 
            // chkUseDepute
            // 
            this.chkUseDepute.Location = new System.Drawing.Point(158, 306);
            this.chkUseDepute.Name = "chkUseDepute";
            this.chkUseDepute.Size = new System.Drawing.Size(128, 24);
            this.chkUseDepute.TabIndex = 13;
            this.chkUseDepute.Text = "启用代理通信方式";
            this.chkUseDepute.Visible = false;
            // 
            // tabHttp
            // 
            this.tabHttp.Controls.Add(this.label19);
            this.tabHttp.Controls.Add(this.txtPassWord);
            this.tabHttp.Controls.Add(this.label18);
            this.tabHttp.Controls.Add(this.groupBoxRHAddress);
            this.tabHttp.Controls.Add(this.txtName);
            this.tabHttp.Controls.Add(this.groupBox12);
            this.tabHttp.Controls.Add(this.chkBoxRH);
            this.tabHttp.Controls.Add(this.gbHttp);
            this.tabHttp.Location = new System.Drawing.Point(4, 26);
            this.tabHttp.Name = "tabHttp";
            this.tabHttp.Size = new System.Drawing.Size(453, 274);
            this.tabHttp.TabIndex = 7;
            this.tabHttp.Text = " 融合通商WEB平台设置 ";
            this.tabHttp.UseVisualStyleBackColor = true;
            this.tabHttp.Click += new System.EventHandler(this.tabHttp_Click);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(237, 235);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(41, 12);
            this.label19.TabIndex = 5;
            this.label19.Text = "密码：";
            // 
            // txtPassWord
            // 
            this.txtPassWord.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtPassWord.Location = new System.Drawing.Point(281, 230);
            this.txtPassWord.Name = "txtPassWord";
            this.txtPassWord.PasswordChar = '*';
            this.txtPassWord.Size = new System.Drawing.Size(141, 21);
            this.txtPassWord.TabIndex = 7;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(31, 234);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(53, 12);
            this.label18.TabIndex = 4;
            this.label18.Text = "用户名：";
            // 
            // groupBoxRHAddress
            // 
            this.groupBoxRHAddress.Controls.Add(this.txtRHRecieve);
            this.groupBoxRHAddress.Controls.Add(this.txtRHSend);
            this.groupBoxRHAddress.Controls.Add(this.lblRHRecieve);
            this.groupBoxRHAddress.Controls.Add(this.lblRHSend);
            this.groupBoxRHAddress.Location = new System.Drawing.Point(26, 82);
            this.groupBoxRHAddress.Name = "groupBoxRHAddress";
            this.groupBoxRHAddress.Size = new System.Drawing.Size(406, 112);
            this.groupBoxRHAddress.TabIndex = 16;
            this.groupBoxRHAddress.TabStop = false;
            this.groupBoxRHAddress.Text = "融合通商通讯地址";
            // 
            // txtRHRecieve
            // 
            this.txtRHRecieve.Location = new System.Drawing.Point(14, 78);
            this.txtRHRecieve.Name = "txtRHRecieve";
            this.txtRHRecieve.Size = new System.Drawing.Size(382, 21);
            this.txtRHRecieve.TabIndex = 3;
            // 
            // txtRHSend
            // 
            this.txtRHSend.Location = new System.Drawing.Point(14, 36);
            this.txtRHSend.Name = "txtRHSend";
            this.txtRHSend.Size = new System.Drawing.Size(382, 21);
            this.txtRHSend.TabIndex = 2;
            // 
            // lblRHRecieve
            // 
            this.lblRHRecieve.AutoSize = true;
            this.lblRHRecieve.Location = new System.Drawing.Point(12, 62);
            this.lblRHRecieve.Name = "lblRHRecieve";
            this.lblRHRecieve.Size = new System.Drawing.Size(53, 12);
            this.lblRHRecieve.TabIndex = 1;
            this.lblRHRecieve.Text = "接收地址";
            // 
            // lblRHSend
            // 
            this.lblRHSend.AutoSize = true;
            this.lblRHSend.Location = new System.Drawing.Point(14, 20);
            this.lblRHSend.Name = "lblRHSend";
            this.lblRHSend.Size = new System.Drawing.Size(53, 12);
            this.lblRHSend.TabIndex = 0;
            this.lblRHSend.Text = "发送地址";
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtName.Location = new System.Drawing.Point(88, 230);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(140, 21);
            this.txtName.TabIndex = 6;
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.lblRHWeb);
            this.groupBox12.Controls.Add(this.comboxRH);
            this.groupBox12.Location = new System.Drawing.Point(26, 14);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(406, 62);
            this.groupBox12.TabIndex = 15;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "融合通商web服务器";
            // 
            // lblRHWeb
            // 
            this.lblRHWeb.AutoSize = true;
            this.lblRHWeb.Location = new System.Drawing.Point(22, 31);
            this.lblRHWeb.Name = "lblRHWeb";
            this.lblRHWeb.Size = new System.Drawing.Size(101, 12);
            this.lblRHWeb.TabIndex = 1;
            this.lblRHWeb.Text = "选择开通服务的局";
            // 
            // comboxRH
            // 
            this.comboxRH.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.comboxRH.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboxRH.Location = new System.Drawing.Point(134, 29);
            this.comboxRH.Name = "comboxRH";
            this.comboxRH.Size = new System.Drawing.Size(178, 20);
            this.comboxRH.TabIndex = 0;
            this.comboxRH.SelectedIndexChanged += new System.EventHandler(this.comboxRH_SelectedIndexChanged);
            // 
            // chkBoxRH
            // 
            this.chkBoxRH.Location = new System.Drawing.Point(88, 200);
            this.chkBoxRH.Name = "chkBoxRH";
            this.chkBoxRH.Size = new System.Drawing.Size(104, 24);
            this.chkBoxRH.TabIndex = 16;
            this.chkBoxRH.Text = "使用帐号通讯";
            this.chkBoxRH.CheckedChanged += new System.EventHandler(this.chkBoxRH_CheckedChanged);
            // 
            // gbHttp
            // 
            this.gbHttp.Controls.Add(this.cobHttp);
            this.gbHttp.Controls.Add(this.label20);
            this.gbHttp.Location = new System.Drawing.Point(26, 314);
            this.gbHttp.Name = "gbHttp";
            this.gbHttp.Size = new System.Drawing.Size(374, 25);
            this.gbHttp.TabIndex = 2;
            this.gbHttp.TabStop = false;
            this.gbHttp.Text = "Http服务配置";
            this.gbHttp.Visible = false;
            // 
            // cobHttp
            // 
            this.cobHttp.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.cobHttp.Location = new System.Drawing.Point(154, 24);
            this.cobHttp.Name = "cobHttp";
            this.cobHttp.Size = new System.Drawing.Size(192, 20);
            this.cobHttp.TabIndex = 0;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(34, 28);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(113, 12);
            this.label20.TabIndex = 3;
            this.label20.Text = "选择开通服务的局：";
            // 
            // ServicePage
            // 
            this.ServicePage.Controls.Add(this.groupBox11);
            this.ServicePage.Controls.Add(this.groupBox8);
            this.ServicePage.Controls.Add(this.groupBox7);
            this.ServicePage.Location = new System.Drawing.Point(4, 26);
            this.ServicePage.Name = "ServicePage";
            this.ServicePage.Size = new System.Drawing.Size(453, 274);
            this.ServicePage.TabIndex = 4;
            this.ServicePage.Text = " 信城通WEB平台配置 ";
            this.ServicePage.UseVisualStyleBackColor = true;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.txtItownsRecieve);
            this.groupBox11.Controls.Add(this.txtItownsSend);
            this.groupBox11.Controls.Add(this.label21);
            this.groupBox11.Controls.Add(this.label23);
            this.groupBox11.Location = new System.Drawing.Point(20, 77);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(406, 116);
            this.groupBox11.TabIndex = 17;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "信诚通webservice讯地址";
            // 
            // txtItownsRecieve
            // 
            this.txtItownsRecieve.Location = new System.Drawing.Point(14, 78);
            this.txtItownsRecieve.Name = "txtItownsRecieve";
            this.txtItownsRecieve.Size = new System.Drawing.Size(382, 21);
            this.txtItownsRecieve.TabIndex = 3;
            // 
            // txtItownsSend
            // 
            this.txtItownsSend.Location = new System.Drawing.Point(14, 36);
            this.txtItownsSend.Name = "txtItownsSend";
            this.txtItownsSend.Size = new System.Drawing.Size(382, 21);
            this.txtItownsSend.TabIndex = 2;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(12, 62);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(53, 12);
            this.label21.TabIndex = 1;
            this.label21.Text = "接收地址";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(14, 20);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(53, 12);
            this.label23.TabIndex = 0;
            this.label23.Text = "发送地址";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.txtJabberPass);
            this.groupBox8.Controls.Add(this.label17);
            this.groupBox8.Controls.Add(this.txtJabberUser);
            this.groupBox8.Controls.Add(this.label16);
            this.groupBox8.Controls.Add(this.txtJabberPort);
            this.groupBox8.Controls.Add(this.label15);
            this.groupBox8.Controls.Add(this.txtJabberServerIP);
            this.groupBox8.Controls.Add(this.label12);
            this.groupBox8.Location = new System.Drawing.Point(18, 226);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(380, 10);
            this.groupBox8.TabIndex = 5;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "回执即时通知配置";
            this.groupBox8.Visible = false;
            // 
            // txtJabberPass
            // 
            this.txtJabberPass.Location = new System.Drawing.Point(148, 92);
            this.txtJabberPass.Name = "txtJabberPass";
            this.txtJabberPass.PasswordChar = '*';
            this.txtJabberPass.Size = new System.Drawing.Size(112, 21);
            this.txtJabberPass.TabIndex = 7;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(112, 92);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(29, 12);
            this.label17.TabIndex = 6;
            this.label17.Text = "口令";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtJabberUser
            // 
            this.txtJabberUser.Location = new System.Drawing.Point(148, 68);
            this.txtJabberUser.Name = "txtJabberUser";
            this.txtJabberUser.Size = new System.Drawing.Size(112, 21);
            this.txtJabberUser.TabIndex = 5;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(99, 68);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(41, 12);
            this.label16.TabIndex = 4;
            this.label16.Text = "用户名";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtJabberPort
            // 
            this.txtJabberPort.Location = new System.Drawing.Point(148, 42);
            this.txtJabberPort.Name = "txtJabberPort";
            this.txtJabberPort.Size = new System.Drawing.Size(48, 21);
            this.txtJabberPort.TabIndex = 3;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(87, 42);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(53, 12);
            this.label15.TabIndex = 2;
            this.label15.Text = "服务端口";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtJabberServerIP
            // 
            this.txtJabberServerIP.Location = new System.Drawing.Point(148, 16);
            this.txtJabberServerIP.Name = "txtJabberServerIP";
            this.txtJabberServerIP.Size = new System.Drawing.Size(206, 21);
            this.txtJabberServerIP.TabIndex = 1;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(50, 16);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(89, 12);
            this.label12.TabIndex = 0;
            this.label12.Text = "消息服务器地址";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.cbxServiceOrgCode);
            this.groupBox7.Controls.Add(this.label11);
            this.groupBox7.Location = new System.Drawing.Point(18, 8);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(380, 60);
            this.groupBox7.TabIndex = 4;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "信诚通Web服务配置";
            // 
            // cbxServiceOrgCode
            // 
            this.cbxServiceOrgCode.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.cbxServiceOrgCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxServiceOrgCode.Location = new System.Drawing.Point(143, 26);
            this.cbxServiceOrgCode.Name = "cbxServiceOrgCode";
            this.cbxServiceOrgCode.Size = new System.Drawing.Size(186, 20);
            this.cbxServiceOrgCode.TabIndex = 1;
            this.cbxServiceOrgCode.SelectedIndexChanged += new System.EventHandler(this.cbxServiceOrgCode_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(26, 30);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(101, 12);
            this.label11.TabIndex = 0;
            this.label11.Text = "选择开通服务的局";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tpDepute
            // 
            this.tpDepute.Controls.Add(this.btnReconnect);
            this.tpDepute.Controls.Add(this.btnProxy);
            this.tpDepute.Controls.Add(this.btnGetAccount);
            this.tpDepute.Controls.Add(this.groupBox13);
            this.tpDepute.Controls.Add(this.groupBox10);
            this.tpDepute.Controls.Add(this.gbDex);
            this.tpDepute.Location = new System.Drawing.Point(4, 26);
            this.tpDepute.Name = "tpDepute";
            this.tpDepute.Size = new System.Drawing.Size(453, 274);
            this.tpDepute.TabIndex = 5;
            this.tpDepute.Text = "全申报辅助系统";
            this.tpDepute.UseVisualStyleBackColor = true;
            this.tpDepute.Click += new System.EventHandler(this.tpDepute_Click);
            // 
            // btnReconnect
            // 
            this.btnReconnect.Location = new System.Drawing.Point(100, 222);
            this.btnReconnect.Name = "btnReconnect";
            this.btnReconnect.Size = new System.Drawing.Size(111, 23);
            this.btnReconnect.TabIndex = 15;
            this.btnReconnect.Text = "重新连接服务器";
            this.btnReconnect.UseVisualStyleBackColor = true;
            this.btnReconnect.Click += new System.EventHandler(this.btnReconnect_Click);
            // 
            // btnProxy
            // 
            this.btnProxy.Location = new System.Drawing.Point(214, 222);
            this.btnProxy.Name = "btnProxy";
            this.btnProxy.Size = new System.Drawing.Size(75, 23);
            this.btnProxy.TabIndex = 14;
            this.btnProxy.Text = "设置代理";
            this.btnProxy.UseVisualStyleBackColor = true;
            this.btnProxy.Click += new System.EventHandler(this.btnProxy_Click);
            // 
            // btnGetAccount
            // 
            this.btnGetAccount.Location = new System.Drawing.Point(22, 222);
            this.btnGetAccount.Name = "btnGetAccount";
            this.btnGetAccount.Size = new System.Drawing.Size(75, 23);
            this.btnGetAccount.TabIndex = 14;
            this.btnGetAccount.Text = "获取帐号";
            this.btnGetAccount.UseVisualStyleBackColor = true;
            this.btnGetAccount.Click += new System.EventHandler(this.btnGetAccount_Click);
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.btnSelectIrdexAccount);
            this.groupBox13.Controls.Add(this.txtServerName);
            this.groupBox13.Controls.Add(this.lblServerName);
            this.groupBox13.Controls.Add(this.label29);
            this.groupBox13.Controls.Add(this.label28);
            this.groupBox13.Controls.Add(this.label27);
            this.groupBox13.Controls.Add(this.label26);
            this.groupBox13.Controls.Add(this.txtServerPort);
            this.groupBox13.Controls.Add(this.txtClientPass);
            this.groupBox13.Controls.Add(this.txtServerAddress);
            this.groupBox13.Controls.Add(this.txtClientName);
            this.groupBox13.Location = new System.Drawing.Point(22, 15);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(406, 195);
            this.groupBox13.TabIndex = 13;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "辅助系统通讯设置";
            // 
            // btnSelectIrdexAccount
            // 
            this.btnSelectIrdexAccount.Location = new System.Drawing.Point(337, 91);
            this.btnSelectIrdexAccount.Name = "btnSelectIrdexAccount";
            this.btnSelectIrdexAccount.Size = new System.Drawing.Size(45, 23);
            this.btnSelectIrdexAccount.TabIndex = 10;
            this.btnSelectIrdexAccount.Text = "选择";
            this.btnSelectIrdexAccount.UseVisualStyleBackColor = true;
            this.btnSelectIrdexAccount.Click += new System.EventHandler(this.btnSelectIrdexAccount_Click);
            // 
            // txtServerName
            // 
            this.txtServerName.Location = new System.Drawing.Point(93, 93);
            this.txtServerName.Name = "txtServerName";
            this.txtServerName.ReadOnly = true;
            this.txtServerName.Size = new System.Drawing.Size(238, 21);
            this.txtServerName.TabIndex = 9;
            // 
            // lblServerName
            // 
            this.lblServerName.AutoSize = true;
            this.lblServerName.Location = new System.Drawing.Point(34, 96);
            this.lblServerName.Name = "lblServerName";
            this.lblServerName.Size = new System.Drawing.Size(53, 12);
            this.lblServerName.TabIndex = 8;
            this.lblServerName.Text = "局端帐号";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(22, 63);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(65, 12);
            this.label29.TabIndex = 7;
            this.label29.Text = "服务器端口";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(22, 30);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(65, 12);
            this.label28.TabIndex = 6;
            this.label28.Text = "服务器地址";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(33, 129);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(53, 12);
            this.label27.TabIndex = 5;
            this.label27.Text = "客户帐号";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(33, 160);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(53, 12);
            this.label26.TabIndex = 4;
            this.label26.Text = "客户密码";
            // 
            // txtServerPort
            // 
            this.txtServerPort.Location = new System.Drawing.Point(93, 60);
            this.txtServerPort.Name = "txtServerPort";
            this.txtServerPort.ReadOnly = true;
            this.txtServerPort.Size = new System.Drawing.Size(101, 21);
            this.txtServerPort.TabIndex = 3;
            // 
            // txtClientPass
            // 
            this.txtClientPass.Location = new System.Drawing.Point(93, 156);
            this.txtClientPass.Name = "txtClientPass";
            this.txtClientPass.PasswordChar = '*';
            this.txtClientPass.ReadOnly = true;
            this.txtClientPass.Size = new System.Drawing.Size(238, 21);
            this.txtClientPass.TabIndex = 2;
            // 
            // txtServerAddress
            // 
            this.txtServerAddress.Location = new System.Drawing.Point(93, 27);
            this.txtServerAddress.Name = "txtServerAddress";
            this.txtServerAddress.ReadOnly = true;
            this.txtServerAddress.Size = new System.Drawing.Size(238, 21);
            this.txtServerAddress.TabIndex = 1;
            // 
            // txtClientName
            // 
            this.txtClientName.Location = new System.Drawing.Point(93, 126);
            this.txtClientName.Name = "txtClientName";
            this.txtClientName.ReadOnly = true;
            this.txtClientName.Size = new System.Drawing.Size(238, 21);
            this.txtClientName.TabIndex = 0;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.cbxAllDeclServer);
            this.groupBox10.Controls.Add(this.label22);
            this.groupBox10.Controls.Add(this.cbxDepute);
            this.groupBox10.Controls.Add(this.label5);
            this.groupBox10.Location = new System.Drawing.Point(38, 249);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(10, 10);
            this.groupBox10.TabIndex = 12;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "辅助通讯设置";
            this.groupBox10.Visible = false;
            // 
            // cbxAllDeclServer
            // 
            this.cbxAllDeclServer.BackColor = System.Drawing.SystemColors.Window;
            this.cbxAllDeclServer.Location = new System.Drawing.Point(144, 26);
            this.cbxAllDeclServer.Name = "cbxAllDeclServer";
            this.cbxAllDeclServer.Size = new System.Drawing.Size(206, 20);
            this.cbxAllDeclServer.TabIndex = 1;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(34, 26);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(101, 12);
            this.label22.TabIndex = 0;
            this.label22.Text = "选择开通服务的局";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbxDepute
            // 
            this.cbxDepute.Location = new System.Drawing.Point(179, 51);
            this.cbxDepute.Name = "cbxDepute";
            this.cbxDepute.Size = new System.Drawing.Size(121, 20);
            this.cbxDepute.TabIndex = 1;
            this.cbxDepute.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(60, 54);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(113, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "选择代理企业名称：";
            this.label5.Visible = false;
            // 
            // gbDex
            // 
            this.gbDex.Controls.Add(this.rbtPDex);
            this.gbDex.Controls.Add(this.rbtRiDex);
            this.gbDex.Location = new System.Drawing.Point(14, 249);
            this.gbDex.Name = "gbDex";
            this.gbDex.Size = new System.Drawing.Size(10, 10);
            this.gbDex.TabIndex = 12;
            this.gbDex.TabStop = false;
            this.gbDex.Text = "辅助系统通讯设置";
            this.gbDex.Visible = false;
            // 
            // rbtPDex
            // 
            this.rbtPDex.Location = new System.Drawing.Point(207, 18);
            this.rbtPDex.Name = "rbtPDex";
            this.rbtPDex.Size = new System.Drawing.Size(104, 24);
            this.rbtPDex.TabIndex = 1;
            this.rbtPDex.Text = "新平台";
            // 
            // rbtRiDex
            // 
            this.rbtRiDex.Checked = true;
            this.rbtRiDex.Location = new System.Drawing.Point(83, 18);
            this.rbtRiDex.Name = "rbtRiDex";
            this.rbtRiDex.Size = new System.Drawing.Size(104, 24);
            this.rbtRiDex.TabIndex = 0;
            this.rbtRiDex.TabStop = true;
            this.rbtRiDex.Text = "旧平台";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.SynParameterButton);
            this.groupBox6.Controls.Add(this.checkBoxKeyAuth);
            this.groupBox6.Controls.Add(this.checkBoxSign);
            this.groupBox6.Location = new System.Drawing.Point(211, 12);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(259, 54);
            this.groupBox6.TabIndex = 14;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "高级设置";
            // 
            // SynParameterButton
            // 
            this.SynParameterButton.Location = new System.Drawing.Point(9, 20);
            this.SynParameterButton.Name = "SynParameterButton";
            this.SynParameterButton.Size = new System.Drawing.Size(91, 23);
            this.SynParameterButton.TabIndex = 11;
            this.SynParameterButton.Text = "复制通讯参数";
            this.SynParameterButton.UseVisualStyleBackColor = true;
            this.SynParameterButton.Click += new System.EventHandler(this.SynParameterButton_Click);
            // 
            // checkBoxKeyAuth
            // 
            this.checkBoxKeyAuth.Location = new System.Drawing.Point(116, 23);
            this.checkBoxKeyAuth.Name = "checkBoxKeyAuth";
            this.checkBoxKeyAuth.Size = new System.Drawing.Size(92, 18);
            this.checkBoxKeyAuth.TabIndex = 10;
            this.checkBoxKeyAuth.Text = "使用Key认证";
            // 
            // checkBoxSign
            // 
            this.checkBoxSign.Location = new System.Drawing.Point(10, 24);
            this.checkBoxSign.Name = "checkBoxSign";
            this.checkBoxSign.Size = new System.Drawing.Size(3, 18);
            this.checkBoxSign.TabIndex = 8;
            this.checkBoxSign.Text = "使用数字签名";
            this.checkBoxSign.Visible = false;
            // 
            // lblShowInfo
            // 
            this.lblShowInfo.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblShowInfo.ForeColor = System.Drawing.Color.Crimson;
            this.lblShowInfo.Location = new System.Drawing.Point(14, 410);
            this.lblShowInfo.Name = "lblShowInfo";
            this.lblShowInfo.Size = new System.Drawing.Size(238, 12);
            this.lblShowInfo.TabIndex = 2;
            this.lblShowInfo.Text = "混合模式申报：出入境报检使用Web通讯平台，出境包装使用邮件服务器平台";
            this.lblShowInfo.Visible = false;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.cobCommType);
            this.groupBox9.Location = new System.Drawing.Point(11, 9);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(194, 58);
            this.groupBox9.TabIndex = 0;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "选择通讯方式";
            // 
            // cobCommType
            // 
            this.cobCommType.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.cobCommType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobCommType.Items.AddRange(new object[] {
            "信诚通 SMTP/POP3 平台",
            "信诚通Webservice 平台",
            "融合通商Webservice 平台"});
            this.cobCommType.Location = new System.Drawing.Point(16, 25);
            this.cobCommType.Name = "cobCommType";
            this.cobCommType.Size = new System.Drawing.Size(163, 20);
            this.cobCommType.TabIndex = 0;
            this.cobCommType.SelectedIndexChanged += new System.EventHandler(this.cobCommType_SelectedIndexChanged);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(327, 386);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(68, 24);
            this.btnOk.TabIndex = 1;
            this.btnOk.TabStop = false;
            this.btnOk.Text = "确定(&O)";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(402, 386);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(68, 24);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // DlgSetCommParam
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(482, 417);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.MainTabbedPane);
            this.Controls.Add(this.groupBox9);
            this.Controls.Add(this.lblShowInfo);
            this.Controls.Add(this.groupBox6);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSetCommParam";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "通讯参数设置";
            this.Load += new System.EventHandler(this.DlgSetCommParam_Load);
            base.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgSetCommParam_KeyDown);
            this.MainTabbedPane.ResumeLayout(false);
            this.MainPanel.ResumeLayout(false);
            this.MainPanel.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabHttp.ResumeLayout(false);
            this.tabHttp.PerformLayout();
            this.groupBoxRHAddress.ResumeLayout(false);
            this.groupBoxRHAddress.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.gbHttp.ResumeLayout(false);
            this.gbHttp.PerformLayout();
            this.ServicePage.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.tpDepute.ResumeLayout(false);
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.gbDex.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/**
		 * 初始化代理配置
		 */
		private void InitIrdexConfigToUI()
		{
			// Whether any values are shown depends on loadComm. When it returns false, the
			// read-only fields keep their empty designer text.
			ClsCommIRdex config=new ClsCommIRdex();		
			if(config.loadComm())
			{
				this.txtServerAddress.Text=config.strServerIP;
				this.txtServerPort.Text=config.strServerPort;
				this.txtClientName.Text=config.strSendID;
				this.txtClientPass.Text=config.strSendPwd;
				this.txtServerName.Text=config.strRevID;
				globleCommServerName=config.strRevID;
			}	
		}
		/// <summary>
		/// 获取焦点 选中原有内容
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Enter(object sender, System.EventArgs e)
		{
			// The cast assumes the handler is attached only to TextBox controls, as it is for the
			// four server fields.
			System.Windows.Forms.TextBox txtControl = (System.Windows.Forms.TextBox) sender;
			txtControl.SelectAll();	
		}
		private void KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Return moves focus around fixed rings of fields, and the last field of each ring
			// leads back to the first. For example, the ring txtSmtp, txtSmtpPort, txtPop3,
			// txtPop3Port returns to txtSmtp.
			if(e.KeyCode.Equals(Keys.Return))
			{
				if(sender==txtSmtp)
					txtSmtpPort.Focus();
				else if(sender==txtSmtpPort)
					txtPop3.Focus();
				else if(sender==txtPop3)
					this.txtPop3Port.Focus();						
				else if(sender==txtPop3Port)
					this.txtSmtp.Focus();		
				else if(sender==txtMailboxAddr)
					this.txtMailboxUser.Focus();
				else if(sender==txtMailboxUser)
					this.txtMailboxPass.Focus();
				else if(sender==txtMailboxPass)
					this.txtTimeout.Focus();
				else if(sender==txtTimeout)
					this.txtAutoComm.Focus();
				else if(sender==txtAutoComm)
					this.txtMailboxAddr.Focus();     
			}
		}

		/// <summary>
		/// Used by both server address boxes. It swallows spaces so an address cannot contain them,
		/// and every other key passes.
		/// </summary>
		private void txtSmtp_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if( e.KeyChar == ' ')
				e.Handled = true;
		}
		/// <summary>
		/// 判断只能输入数字
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtSmtpPort_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Backspace must pass before the range test, or it could not erase. Everything
			// outside '0'..'9' is swallowed.
			if (e.KeyChar == '\b')
				return;
			// For example, '7' passes both tests, 'a' is above '9' and '.' is below '0', so both
			// of those are dropped.
			if(e.KeyChar > '9')
				e.Handled = true;
			else if(e.KeyChar < '0')
				e.Handled = true;
		}

		private void DlgSetCommParam_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// F5 steps to the next tab and wraps around. From the third tab, index 2 becomes 3,
			// and 3 % 3 = 0 selects the first tab.
			if(e.KeyCode.Equals(Keys.F5))
			{
				int oldIndex = this.MainTabbedPane.SelectedIndex;
				oldIndex++;
				oldIndex %= 3;
				this.MainTabbedPane.SelectedIndex = oldIndex;
			}
		}

		/// <summary>
		/// Checks only the fields of the type chosen in cobCommType. As a side effect, it copies
		/// that type's code, template name and, for types 1 and 2, its URLs into the fields that
		/// btnOk_Click saves. With no type chosen (index -1), no branch runs and it returns true,
		/// leaving those fields as they were.
		/// </summary>
		private bool checkData()
		{
			bool canSave = true;
			if (cobCommType.SelectedIndex==0)
			{
				strPlatfrom = this.comboBoxConfigTemp.Text;
				strIsWebservice = "0";

				// All seven mail fields must be non-empty. The test is an exact comparison with
				// "", so text made only of spaces counts as filled.
				if(this.txtSmtp.Text.Equals("")||this.txtSmtp.Text.Equals("")||this.txtSmtpPort.Text.Equals("")||this.txtPop3.Text.Equals("")||this.txtPop3Port.Text.Equals("")||this.txtMailboxAddr.Text.Equals("")||this.txtMailboxUser.Text.Equals("")||this.txtMailboxPass.Text.Equals(""))
				{
					canSave=false;
					System.Windows.Forms.MessageBox.Show(this, "SMTP/POP3设置信息填写不完整，请重新填写！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
			}
			else if(this.cobCommType.SelectedIndex==1)
			{
				strWebserviceReceiveUrl = this.txtItownsRecieve.Text; 
				strWebserviceSendURL = this.txtItownsSend.Text;
				strPlatfrom = this.cbxServiceOrgCode.Text;
				strIsWebservice = "1";
				// The template name is tested before the URLs, so at most one message shows for
				// this type.
				if(this.cbxServiceOrgCode.Text.Equals(""))
				{
					canSave=false;
					System.Windows.Forms.MessageBox.Show(this, "信城通Webservice设置信息填写不完整，请重新填写！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
				else if(this.txtItownsRecieve.Text.Equals("")||this.txtItownsSend.Text.Equals(""))
				{
					canSave=false;
					System.Windows.Forms.MessageBox.Show(this, "信城通Webservice设置信息模板不完整，请重新填写！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
			}
			else if(this.cobCommType.SelectedIndex==2)			
			{
				strWebserviceReceiveUrl = this.txtRHRecieve.Text; 
				strWebserviceSendURL = this.txtRHSend.Text;
				strPlatfrom = this.comboxRH.Text;
				strIsWebservice = "2";
				if(this.comboxRH.Text.Equals(""))
				{
					canSave=false;
					System.Windows.Forms.MessageBox.Show(this, "融合Webservice设置信息填写不完整，请重新填写！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
				else if(this.txtRHRecieve.Text.Equals("")||this.txtRHSend.Text.Equals(""))
				{
					canSave=false;
					System.Windows.Forms.MessageBox.Show(this, "融合Webservice设置信息填写不完整，请重新填写！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
				// This check runs separately from the URL test, so a second message can follow the
				// first in one call.
				if(this.chkBoxRH.Checked)
					if(this.txtName.Text.Equals("") || this.txtPassWord.Text.Equals(""))
					{
						canSave=false;
						System.Windows.Forms.MessageBox.Show(this, "请填写用户名，密码！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					}
			}
			return canSave;
		}


		/// <summary>
		/// Maps a check box to the "1"/"0" flag strings that CommParam stores.
		/// </summary>
		private string getCheckStatus(System.Windows.Forms.CheckBox cbControl)
		{
			if (cbControl.Checked)
				return "1";
			else
				return "0";
		}

		/// <summary>
		/// Returns "0" whenever the IsSSL switch is off, whatever the box shows. That is why
		/// SmtpSSL, Pop3SSL and KeyAuth are saved as "0" in that case.
		/// </summary>
		private string getSSLCheckStatus(System.Windows.Forms.CheckBox cbControl)
		{			
			if(GlobalFunc.getSwitchState("telberix", "IsSSL", false))
				if(cbControl.Checked)
					return "1";
				else
					return "0";			
			else
				return "0";
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void cbUseWebService_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void chkUseDepute_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Keeps the tabs in step with the type. It selects and enables the matching tab, disables
		/// the other two, and enables key authentication only for the web types. Type 2 sets no
		/// lblShowInfo text, so the previous text stays.
		/// </summary>
		private void cobCommType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.cobCommType.SelectedIndex==0)
			{
				lblShowInfo.Text = "信城通 SMTP/POP3 平台： 出、入境报检、包装报检都采用邮箱服务器平台申报，请到“SMTP/POP3设置”设置 SMTP/POP3服务器和企业帐号！";
				this.MainTabbedPane.SelectedTab = MainPanel;
				strIsWebservice = "0";
				MainPanel.Enabled = true;
				ServicePage.Enabled = false;
				tabHttp.Enabled = false;
				checkBoxKeyAuth.Enabled = false;
			}
			else if(this.cobCommType.SelectedIndex==1)
			{
				lblShowInfo.Text = "webservice：出、入境报检、包装报检都采用WEB申报！";
				this.MainTabbedPane.SelectedTab = ServicePage;
				strIsWebservice = "1";
				MainPanel.Enabled = false;
				ServicePage.Enabled = true;
				tabHttp.Enabled = false;
				this.checkBoxKeyAuth.Enabled = true;
			}
			else if(this.cobCommType.SelectedIndex==2)
			{
				this.MainTabbedPane.SelectedTab = tabHttp;
				strIsWebservice = "2";
				MainPanel.Enabled = false;
				ServicePage.Enabled = false;
				tabHttp.Enabled = true;
				this.checkBoxKeyAuth.Enabled = true;
			}
		}

		private void tpDepute_Click(object sender, System.EventArgs e)
		{
	
		}

		private void tabHttp_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Looks up the AgreementID '1' template by its description and copies its send and receive
		/// URLs into the text boxes. With no matching row, both boxes become empty. Single quotes
		/// are doubled so the name stays one SQL string literal, for example a'b becomes a''b.
		/// </summary>
		private void cbxServiceOrgCode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string SendUrl = "";
			string ReceiveUrl ="";
			string stmtStr = new java.lang.StringBuffer().append("SELECT WebServiceSendUrl,WebServiceReceiveUrl FROM Comm_ConfigTemplate WHERE AgreementID ='1' and Description ='").append(this.cbxServiceOrgCode.Text.Replace("'", "''")).append("'").ToString();
			this.stmt.setCommandText(stmtStr);
			this.rtst = this.stmt.execute();
			if(!this.rtst.getEOF())
			{
				// A null from getCorrectValue is turned into an empty string, so the text boxes
				// are never set to null.
				SendUrl = GlobalFunc.getCorrectValue(this.rtst.getField("WebServiceSendUrl").getString());
				if(SendUrl==null)
					SendUrl="";
				ReceiveUrl = GlobalFunc.getCorrectValue(this.rtst.getField("WebServiceReceiveUrl").getString());
				if(ReceiveUrl==null)
					ReceiveUrl="";
			}
			this.rtst.close();
			this.txtItownsSend.Text = SendUrl;
			this.txtItownsRecieve.Text = ReceiveUrl;
		}

		/// <summary>
		/// Same lookup as cbxServiceOrgCode_SelectedIndexChanged, but for AgreementID '2' and the
		/// URL boxes on tabHttp.
		/// </summary>
		private void comboxRH_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string SendUrl = "";
			string ReceiveUrl ="";
			string stmtStr = new java.lang.StringBuffer().append("SELECT WebServiceSendUrl,WebServiceReceiveUrl FROM Comm_ConfigTemplate WHERE AgreementID ='2' and Description ='").append(this.comboxRH.Text.Replace("'", "''")).append("'").ToString();
			this.stmt.setCommandText(stmtStr);
			this.rtst = this.stmt.execute();
			if(!this.rtst.getEOF())
			{
				SendUrl = GlobalFunc.getCorrectValue(this.rtst.getField("WebServiceSendUrl").getString());
				if(SendUrl==null)
					SendUrl="";
				ReceiveUrl = GlobalFunc.getCorrectValue(this.rtst.getField("WebServiceReceiveUrl").getString());
				if(ReceiveUrl==null)
					ReceiveUrl="";
			}
			this.rtst.close();
			this.txtRHSend.Text = SendUrl;
			this.txtRHRecieve.Text = ReceiveUrl;
		}

		private void DlgSetCommParam_Load(object sender, System.EventArgs e)
		{
			tpDepute.Visible = false;

			// Hides the key-authentication box when the IsSSL switch is off. This matches
			// getSSLCheckStatus, which saves KeyAuth as "0" in that case.
			if(!GlobalFunc.getSwitchState("telberix", "IsSSL", false))
			{
				checkBoxKeyAuth.Visible = false;
			}
		}

		private void btnProxy_Click(object sender, System.EventArgs e)
		{
			FrmProxy dlg = new FrmProxy();
			dlg.ShowDialog();
		}

		private void btnReconnect_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Reconnects only when getAllDeclType is not "0" or getIsAllDecl is true, all
				// three files exist under the current directory, and the connection state is not
				// 0. Any exception is logged and not shown to the user.
				if((!GlobalParam.getAllDeclType().Equals("0")) ||GlobalParam.getIsAllDecl() == true)
				{
					if( System.IO.File.Exists(new java.lang.StringBuffer().append(GlobalParam.getCurrentDir()).append("\\IrdexClient.dll").ToString()) &&
						System.IO.File.Exists(new java.lang.StringBuffer().append(GlobalParam.getCurrentDir()).append("\\telberix\\IsOpen.ini").ToString()) && 
						System.IO.File.Exists(new java.lang.StringBuffer().append(GlobalParam.getCurrentDir()).append("\\IrdexConfig.xml").ToString()) && 
						GlobalParam.GetIrdexConnState()!=0)
					{

						CommIrdexCon.Instance().OpenConnection();
						// The state is read after OpenConnection, so the message describes the
						// outcome of this attempt.
						System.Windows.Forms.MessageBox.Show(IrdexError.getIrdexDesc(GlobalParam.GetIrdexConnState()), "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					}
				}
			}
			catch(System.Exception ex)
			{
				telberix.log.LogHandler.Instance().LogException(ex);
			}
		}

		private void btnGetAccount_Click(object sender, System.EventArgs e)
		{
			string infile = GlobalParam.strRegFile;
			java.lang.StringBuffer Irdex_OrgCodeBuf = new java.lang.StringBuffer(255);
			string macID = GlobalParam.getHardwareSerialNo();
			// Reads CorpCode from the RegInfo section of the registration INI file into a
			// 255-character buffer. An empty string is the default when the key is absent.
			Kernel32.GetPrivateProfileString("RegInfo","CorpCode","",Irdex_OrgCodeBuf,255,infile);
			string Irdex_OrgCode = Irdex_OrgCodeBuf.ToString();
			string Irdex_LocalPwd = GlobalParam.GetCorpPassword();
			// The corp code, local password and hardware serial are handed to the
			// account-application dialog, which is shown modally.
			FrmApplyAccount dlg = new FrmApplyAccount(Irdex_OrgCode,Irdex_LocalPwd,macID);
			dlg.ShowDialog();
		}

		private void SynParameterButton_Click(object sender, System.EventArgs e)
		{
			DlgCopyCommParam dlg = new DlgCopyCommParam(this.strDocType,this);
			dlg.ShowDialog();
			// Runs after the copy dialog closes. If copymoduleid was never set, initData is called
			// with an empty module ID.
			this.initData(copymoduleid);
		}

		private void btnSelectIrdexAccount_Click(object sender, System.EventArgs e)
		{
		}

		private void chkBoxRH_CheckedChanged(object sender, System.EventArgs e)
		{
			// The account fields are editable only while the box is ticked, and checkData requires
			// them only in that case.
			this.txtName.Enabled = this.chkBoxRH.Checked;
			this.txtPassWord.Enabled = this.chkBoxRH.Checked;
		}

		/// <summary>
		/// Fills the template lists from Comm_ConfigTemplate and puts the settings saved for the
		/// module into the fields; with none saved the fields stay as they are.
		/// </summary>
		private void initData(string DocType)
		{
			// The lists must be filled before selectItem runs, because it matches against their
			// items. Refilling also clears any earlier selection when this is called again.
			fillTemplates(comboBoxConfigTemp, "0");
			fillTemplates(cbxServiceOrgCode, "1");
			fillTemplates(comboxRH, "2");
			CommParam param = CommParam.Load(DocType);
			if (param != null)
			{
				// Only the list for the saved type gets the saved name. The other two get "",
				// which matches only an item that is itself empty. Selecting fires the list's
				// change handler, which fills fields from the template, and the saved values
				// assigned below then overwrite them. This order keeps what was saved.
				selectItem(comboBoxConfigTemp, param.CommType.Equals("0") ? param.Platform : "");
				selectItem(cbxServiceOrgCode, param.CommType.Equals("1") ? param.Platform : "");
				selectItem(comboxRH, param.CommType.Equals("2") ? param.Platform : "");
				txtSmtp.Text = param.SmtpServer;
				txtSmtpPort.Text = param.SmtpPort;
				cbSmtpEsmtp.Checked = param.IsEsmtp.Equals("1");
				cbSmtpSSL.Checked = param.SmtpSSL.Equals("1");
				txtPop3.Text = param.Pop3Server;
				txtPop3Port.Text = param.Pop3Port;
				cbPop3Encry.Checked = param.IsApop.Equals("1");
				cbPop3SSL.Checked = param.Pop3SSL.Equals("1");
				txtMailboxAddr.Text = param.MailAddr;
				txtMailboxUser.Text = param.MailUser;
				txtMailboxPass.Text = param.MailPass;
				txtTimeout.Text = param.TimeOut;
				cbkHangUp.Checked = param.HangUp.Equals("1");
				txtAutoComm.Text = param.AutoComm;
				// The saved URLs belong to one web type only, so they go to the text boxes of that
				// type alone.
				if (param.CommType.Equals("1"))
				{
					txtItownsSend.Text = param.SendUrl;
					txtItownsRecieve.Text = param.ReceiveUrl;
				}
				else if (param.CommType.Equals("2"))
				{
					txtRHSend.Text = param.SendUrl;
					txtRHRecieve.Text = param.ReceiveUrl;
				}
				chkBoxRH.Checked = param.UseAccount.Equals("1");
				txtName.Text = param.AccountName;
				txtPassWord.Text = param.AccountPass;
				checkBoxKeyAuth.Checked = param.KeyAuth.Equals("1");
				checkBoxSign.Checked = param.IsSign.Equals("1");
				// The index is set last, so the type handler that switches tabs runs after every
				// field holds its saved value.
				cobCommType.SelectedIndex = CommParam.toInt(param.CommType, 0);
			}
			// Runs whether or not settings were saved for the module.
			InitIrdexConfigToUI();
		}

		/// <summary>
		/// Clears the list, then adds each template description for the given AgreementID in ID
		/// order.
		/// </summary>
		private void fillTemplates(ComboBox cbxTemplate, string strAgreementID)
		{
			cbxTemplate.Items.Clear();
			stmt.setCommandText("SELECT Description FROM Comm_ConfigTemplate WHERE AgreementID = ? ORDER BY ID");
			// The argument array binds strAgreementID to the ? placeholder.
			rtst = stmt.execute(new object[] { strAgreementID });
			while (!rtst.getEOF())
			{
				cbxTemplate.Items.Add(GlobalFunc.getCorrectValue(rtst.getField(0).getString()));
				rtst.moveNext();
			}
			rtst.close();
		}

		/// <summary>
		/// Matching uses the item's Equals, so the name must match exactly, case included. A name
		/// not in the list leaves the current selection unchanged.
		/// </summary>
		private static void selectItem(ComboBox cbxList, string strItem)
		{
			int nIndex = cbxList.Items.IndexOf(strItem);
			if (nIndex >= 0)
				cbxList.SelectedIndex = nIndex;
		}

		/// <summary>
		/// Copies the chosen mail template's servers, ports and flags into the fields.
		/// </summary>
		private void comboBoxConfigTemp_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// Fires on every selection change, including the one made by initData. A flag counts
			// as set only when its column holds exactly "1".
			stmt.setCommandText("SELECT SmtpServer, SmtpPort, IsEsmtp, SmtpSSL, Pop3Server, Pop3Port, IsApop, Pop3SSL FROM Comm_ConfigTemplate WHERE AgreementID = '0' AND Description = ?");
			rtst = stmt.execute(new object[] { comboBoxConfigTemp.Text });
			if (!rtst.getEOF())
			{
				// Columns are read by position, so the order must match the SELECT list: 0–1 SMTP
				// server and port, 2–3 SMTP flags, 4–5 POP3 server and port, 6–7 POP3 flags.
				txtSmtp.Text = GlobalFunc.getCorrectValue(rtst.getField(0).getString());
				txtSmtpPort.Text = GlobalFunc.getCorrectValue(rtst.getField(1).getString());
				cbSmtpEsmtp.Checked = "1".Equals(rtst.getField(2).getString());
				cbSmtpSSL.Checked = "1".Equals(rtst.getField(3).getString());
				txtPop3.Text = GlobalFunc.getCorrectValue(rtst.getField(4).getString());
				txtPop3Port.Text = GlobalFunc.getCorrectValue(rtst.getField(5).getString());
				cbPop3Encry.Checked = "1".Equals(rtst.getField(6).getString());
				cbPop3SSL.Checked = "1".Equals(rtst.getField(7).getString());
			}
			rtst.close();
		}

		/// <summary>
		/// Signs on to the POP3 server with the entered settings and off again.
		/// </summary>
		private void btnSmtpTest_Click(object sender, System.EventArgs e)
		{
			// Builds the client from the current, unsaved fields, with 110 and 40 given to
			// CommParam.toInt for the port and timeout. SSL is requested only when the IsSSL
			// switch is on and the box is ticked.
			CommPop3 pop3 = new CommPop3(txtPop3.Text.Trim(), CommParam.toInt(txtPop3Port.Text, 110), txtMailboxUser.Text.Trim(), txtMailboxPass.Text, CommParam.toInt(txtTimeout.Text, 40), cbPop3Encry.Checked, getSSLCheckStatus(cbPop3SSL).Equals("1"), getCheckStatus(checkBoxKeyAuth));
			int nRet = pop3.MailSignOn();
			// Signs off even when sign-on failed, before any message shows. A return of 0 counts
			// as success, and errDetail supplies the failure text.
			pop3.MailSignOff();
			if (nRet == 0)
				System.Windows.Forms.MessageBox.Show(this, "邮箱服务器连接测试成功！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			else
				System.Windows.Forms.MessageBox.Show(this, "邮箱服务器连接测试失败：" + pop3.errDetail, "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// Saves every field into the module's Comm_Param row once checkData passes.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// checkData also sets strIsWebservice, strPlatfrom and the URL fields used below, so
			// it must run first.
			if (!checkData())
				return;
			CommParam param = new CommParam();
			param.ModuleID = strDocType;
			param.CommType = strIsWebservice;
			param.Platform = strPlatfrom;
			param.SmtpServer = txtSmtp.Text.Trim();
			param.SmtpPort = txtSmtpPort.Text.Trim();
			param.IsEsmtp = getCheckStatus(cbSmtpEsmtp);
			// The SSL and key flags go through getSSLCheckStatus, so they are stored as "0" while
			// the IsSSL switch is off.
			param.SmtpSSL = getSSLCheckStatus(cbSmtpSSL);
			param.Pop3Server = txtPop3.Text.Trim();
			param.Pop3Port = txtPop3Port.Text.Trim();
			param.IsApop = getCheckStatus(cbPop3Encry);
			param.Pop3SSL = getSSLCheckStatus(cbPop3SSL);
			param.MailAddr = txtMailboxAddr.Text.Trim();
			param.MailUser = txtMailboxUser.Text.Trim();
			// Passwords are stored untrimmed, unlike the other text fields, so leading and
			// trailing spaces are kept.
			param.MailPass = txtMailboxPass.Text;
			param.TimeOut = txtTimeout.Text.Trim();
			param.HangUp = getCheckStatus(cbkHangUp);
			param.AutoComm = txtAutoComm.Text.Trim();
			// These values come from checkData, not from the text boxes, so they belong to the web
			// type that was active.
			param.SendUrl = strWebserviceSendURL;
			param.ReceiveUrl = strWebserviceReceiveUrl;
			param.UseAccount = getCheckStatus(chkBoxRH);
			param.AccountName = txtName.Text.Trim();
			param.AccountPass = txtPassWord.Text;
			param.KeyAuth = getSSLCheckStatus(checkBoxKeyAuth);
			param.IsSign = getCheckStatus(checkBoxSign);
			param.Save();
			// DialogResult OK lets the caller tell a save apart from Cancel, which only closes the
			// form.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
