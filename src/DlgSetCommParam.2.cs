/*
 * Builds and runs a tabbed dialog for communication settings: mail server addresses and ports, the
 * enterprise mailbox, timing, security flags, a web-service page and a proxy page. The constructor
 * lays out the controls, binds the command object to a database connection, and uses the license
 * type to either show the proxy checkbox or remove the proxy tab, then calls initData. The
 * web-service and proxy checkboxes share one enablement rule and clear each other, so at most one
 * mode stays on. Key handlers move focus on Enter, filter what can be typed into fields, and let
 * F5 cycle tabs.
 */
#region
using STD=System;
using System;
#endregion
namespace telberix {
	// DlgSetCommParam# {{{
	public partial class DlgSetCommParam : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl MainTabbedPane;

		private System.Windows.Forms.TabPage MainPanel;

		private System.Windows.Forms.TabPage AdvcPanel;

		private System.Windows.Forms.GroupBox groupBox1;

		private System.Windows.Forms.GroupBox groupBox2;

		private System.Windows.Forms.GroupBox groupBox3;

		private System.Windows.Forms.GroupBox groupBox4;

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

		private System.Windows.Forms.TextBox txtMailboxAddr;

		private System.Windows.Forms.Label label6;

		private System.Windows.Forms.TextBox txtMailboxUser;

		private System.Windows.Forms.Label label7;

		private System.Windows.Forms.TextBox txtMailboxPass;

		private System.Windows.Forms.Label label8;

		private System.Windows.Forms.Label label14;

		private System.Windows.Forms.TextBox txtAutoComm;

		private System.Windows.Forms.Label label13;

		/// <summary>
		/// Created in the constructor and bound to the connection from ClsDataBaseCheck.getConn,
		/// before initData runs.
		/// </summary>
		private com.ms.wfc.data.Command stmt = null;

		private System.Windows.Forms.Label label10;

		private System.Windows.Forms.TextBox txtTimeout;

		private System.Windows.Forms.Label label9;

		private System.Windows.Forms.CheckBox cbkHangUp;

		private System.Windows.Forms.GroupBox groupBox6;

		private System.Windows.Forms.TabPage SecurityPanel;

		private System.Windows.Forms.CheckBox checkBoxSign;

		private com.ms.wfc.data.Recordset rtst = null;

		private System.Windows.Forms.ComboBox comboBoxConfigTemp;

		private System.Windows.Forms.GroupBox groupBox5;

		private System.Windows.Forms.CheckBox checkBoxKeyAuth;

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

		private System.Windows.Forms.Button btnSmtpTest;

		private System.Windows.Forms.CheckBox chkUseDepute;

		private System.Windows.Forms.TabPage tpDepute;

		private System.Windows.Forms.Label label5;

		private System.Windows.Forms.ComboBox cbxDepute;

		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Mirrors chkUseDepute.Checked. It is forced to false when the license type is not "5",
		/// and is updated in chkUseDepute_CheckedChanged.
		/// </summary>
		private bool bDepute = false;

		#region 构造函数
		public DlgSetCommParam() : base()
		{
			// This must run first, because the license branch below touches chkUseDepute and the
			// tab pages.
			this.InitializeComponent();
			this.stmt = new com.ms.wfc.data.Command();
			stmt.setActiveConnection((com.ms.wfc.data.Connection)telberix.ClsDataBaseCheck.getConn());
			ClsLicense license = GlobalParam.getLicense();
			// With a null license neither branch runs: the proxy checkbox stays hidden by its
			// designer default, but the proxy tab is kept.
			if (license != null) {
				if (license.strType.Equals("5")) {
					bDepute = this.chkUseDepute.Checked;
					this.chkUseDepute.Visible = true;
				} else {
					bDepute = false;
					this.chkUseDepute.Visible = false;
					// Index 4 is tpDepute only because it is the fifth page added in
					// InitializeComponent, so reordering those Add calls would remove the wrong
					// tab.
					MainTabbedPane.TabPages.RemoveAt(4);
					MainTabbedPane.SelectedIndex = 0;
				}
			}
			// Runs last, so it sees the final tab set and a command that already has its
			// connection.
			this.initData();
		} //end
        #endregion

		[com.ms.vjsharp.cor.JavaFlags(4)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		} //end

		/// <summary> 
		/// 初始化数据
		/// </summary>
		private void InitializeComponent()
		{
			this.MainTabbedPane = new System.Windows.Forms.TabControl();
			this.MainPanel = new System.Windows.Forms.TabPage();
			this.chkUseDepute = new System.Windows.Forms.CheckBox();
			this.cbUseWebService = new System.Windows.Forms.CheckBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxConfigTemp = new System.Windows.Forms.ComboBox();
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
			this.AdvcPanel = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.cbkHangUp = new System.Windows.Forms.CheckBox();
			this.label14 = new System.Windows.Forms.Label();
			this.txtAutoComm = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.txtTimeout = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.btnSmtpTest = new System.Windows.Forms.Button();
			this.txtMailboxPass = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.txtMailboxUser = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txtMailboxAddr = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.SecurityPanel = new System.Windows.Forms.TabPage();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.checkBoxKeyAuth = new System.Windows.Forms.CheckBox();
			this.checkBoxSign = new System.Windows.Forms.CheckBox();
			this.ServicePage = new System.Windows.Forms.TabPage();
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
			this.cbxDepute = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();

			this.MainTabbedPane.SuspendLayout();
			this.MainPanel.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.AdvcPanel.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SecurityPanel.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.ServicePage.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.tpDepute.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainTabbedPane
			// 
			this.MainTabbedPane.Controls.Add(this.MainPanel);
			this.MainTabbedPane.Controls.Add(this.AdvcPanel);
			this.MainTabbedPane.Controls.Add(this.SecurityPanel);
			this.MainTabbedPane.Controls.Add(this.ServicePage);
			this.MainTabbedPane.Controls.Add(this.tpDepute);
			this.MainTabbedPane.ItemSize = new System.Drawing.Size(108,25);
			this.MainTabbedPane.Location = new System.Drawing.Point(8,4);
			this.MainTabbedPane.Name = "MainTabbedPane";
			this.MainTabbedPane.SelectedIndex = 0;
			this.MainTabbedPane.Size = new System.Drawing.Size(344,346);
			this.MainTabbedPane.TabIndex = 0;
			this.MainTabbedPane.SelectedIndexChanged += new System.EventHandler(this.MainTabbedPane_SelectedIndexChanged);
			// 
			// MainPanel
			// 
			this.MainPanel.Controls.Add(this.chkUseDepute);
			this.MainPanel.Controls.Add(this.cbUseWebService);
			this.MainPanel.Controls.Add(this.groupBox5);
			this.MainPanel.Controls.Add(this.groupBox2);
			this.MainPanel.Controls.Add(this.groupBox1);
			this.MainPanel.Location = new System.Drawing.Point(4,29);
			this.MainPanel.Name = "MainPanel";
			this.MainPanel.Size = new System.Drawing.Size(336,313);
			this.MainPanel.TabIndex = 0;
			this.MainPanel.Text = " 通讯服务器[F5] ";
			// 
			// chkUseDepute
			// 
			this.chkUseDepute.Location = new System.Drawing.Point(192,288);
			this.chkUseDepute.Name = "chkUseDepute";
			this.chkUseDepute.Size = new System.Drawing.Size(128,24);
			this.chkUseDepute.TabIndex = 11;
			this.chkUseDepute.Text = "启用代理通信方式";
			this.chkUseDepute.Visible = false;
			this.chkUseDepute.CheckedChanged += new System.EventHandler(this.chkUseDepute_CheckedChanged);
			// 
			// cbUseWebService
			// 
			this.cbUseWebService.Location = new System.Drawing.Point(16,288);
			this.cbUseWebService.Name = "cbUseWebService";
			this.cbUseWebService.Size = new System.Drawing.Size(160,24);
			this.cbUseWebService.TabIndex = 10;
			this.cbUseWebService.Text = "启用WebService通信方式";
			this.cbUseWebService.CheckedChanged += new System.EventHandler(this.cbUseWebService_CheckedChanged);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.label1);
			this.groupBox5.Controls.Add(this.comboBoxConfigTemp);
			this.groupBox5.Location = new System.Drawing.Point(8,8);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(320,56);
			this.groupBox5.TabIndex = 8;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "系统配置模板";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8,24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136,23);
			this.label1.TabIndex = 5;
			this.label1.Text = "通信参数模板：";
			// 
			// comboBoxConfigTemp
			// 
			this.comboBoxConfigTemp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxConfigTemp.Location = new System.Drawing.Point(152,24);
			this.comboBoxConfigTemp.Name = "comboBoxConfigTemp";
			this.comboBoxConfigTemp.Size = new System.Drawing.Size(152,20);
			this.comboBoxConfigTemp.TabIndex = 7;
			this.comboBoxConfigTemp.SelectedValueChanged += new System.EventHandler(this.comboBoxConfigTemp_SelectedValueChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cbPop3Encry);
			this.groupBox2.Controls.Add(this.cbPop3SSL);
			this.groupBox2.Controls.Add(this.txtPop3Port);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.txtPop3);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Location = new System.Drawing.Point(8,184);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(320,96);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "接收邮件服务器";
			// 
			// cbPop3Encry
			// 
			this.cbPop3Encry.Checked = true;
			this.cbPop3Encry.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbPop3Encry.Enabled = false;
			this.cbPop3Encry.Location = new System.Drawing.Point(184,72);
			this.cbPop3Encry.Name = "cbPop3Encry";
			this.cbPop3Encry.Size = new System.Drawing.Size(100,18);
			this.cbPop3Encry.TabIndex = 8;
			this.cbPop3Encry.Text = "使用口令加密";
			// 
			// cbPop3SSL
			// 
			this.cbPop3SSL.AutoCheck = false;
			this.cbPop3SSL.Enabled = false;
			this.cbPop3SSL.Location = new System.Drawing.Point(8,72);
			this.cbPop3SSL.Name = "cbPop3SSL";
			this.cbPop3SSL.Size = new System.Drawing.Size(136,18);
			this.cbPop3SSL.TabIndex = 7;
			this.cbPop3SSL.Text = "使用安全连接(SSL)";
			// 
			// txtPop3Port
			// 
			this.txtPop3Port.AutoSize = false;
			this.txtPop3Port.Location = new System.Drawing.Point(156,44);
			this.txtPop3Port.Name = "txtPop3Port";
			this.txtPop3Port.Size = new System.Drawing.Size(150,19);
			this.txtPop3Port.TabIndex = 6;
			this.txtPop3Port.Text = "110";
			this.txtPop3Port.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown);
			this.txtPop3Port.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSmtpPort_KeyPress);
			this.txtPop3Port.Enter += new System.EventHandler(this.Enter);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(11,48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(140,17);
			this.label4.TabIndex = 5;
			this.label4.Text = "接收服务器(POP3)端口：";
			// 
			// txtPop3
			// 
			this.txtPop3.AutoSize = false;
			this.txtPop3.Location = new System.Drawing.Point(156,18);
			this.txtPop3.MaxLength = 100;
			this.txtPop3.Name = "txtPop3";
			this.txtPop3.Size = new System.Drawing.Size(150,19);
			this.txtPop3.TabIndex = 4;
			this.txtPop3.Text = "pop.";
			this.txtPop3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown);
			this.txtPop3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSmtp_KeyPress);
			this.txtPop3.Enter += new System.EventHandler(this.Enter);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(11,22);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(140,17);
			this.label3.TabIndex = 3;
			this.label3.Text = "接收服务器(POP3)地址：";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cbSmtpEsmtp);
			this.groupBox1.Controls.Add(this.cbSmtpSSL);
			this.groupBox1.Controls.Add(this.txtSmtpPort);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.txtSmtp);
			this.groupBox1.Controls.Add(this.lblSmtp);
			this.groupBox1.Location = new System.Drawing.Point(8,72);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(320,105);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "发送邮件服务器";
			// 
			// cbSmtpEsmtp
			// 
			this.cbSmtpEsmtp.Checked = true;
			this.cbSmtpEsmtp.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbSmtpEsmtp.Enabled = false;
			this.cbSmtpEsmtp.Location = new System.Drawing.Point(191,79);
			this.cbSmtpEsmtp.Name = "cbSmtpEsmtp";
			this.cbSmtpEsmtp.Size = new System.Drawing.Size(112,18);
			this.cbSmtpEsmtp.TabIndex = 8;
			this.cbSmtpEsmtp.Text = "使用身份验证";
			// 
			// cbSmtpSSL
			// 
			this.cbSmtpSSL.Enabled = false;
			this.cbSmtpSSL.Location = new System.Drawing.Point(18,77);
			this.cbSmtpSSL.Name = "cbSmtpSSL";
			this.cbSmtpSSL.Size = new System.Drawing.Size(135,18);
			this.cbSmtpSSL.TabIndex = 7;
			this.cbSmtpSSL.Text = "使用安全连接(SSL)";
			// 
			// txtSmtpPort
			// 
			this.txtSmtpPort.AutoSize = false;
			this.txtSmtpPort.Location = new System.Drawing.Point(156,47);
			this.txtSmtpPort.MaxLength = 4;
			this.txtSmtpPort.Name = "txtSmtpPort";
			this.txtSmtpPort.Size = new System.Drawing.Size(150,19);
			this.txtSmtpPort.TabIndex = 6;
			this.txtSmtpPort.Text = "25";
			this.txtSmtpPort.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown);
			this.txtSmtpPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSmtpPort_KeyPress);
			this.txtSmtpPort.Enter += new System.EventHandler(this.Enter);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(13,51);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(140,17);
			this.label2.TabIndex = 5;
			this.label2.Text = "发送服务器(SMTP)端口：";
			// 
			// txtSmtp
			// 
			this.txtSmtp.AutoSize = false;
			this.txtSmtp.Location = new System.Drawing.Point(156,21);
			this.txtSmtp.MaxLength = 100;
			this.txtSmtp.Name = "txtSmtp";
			this.txtSmtp.Size = new System.Drawing.Size(150,19);
			this.txtSmtp.TabIndex = 4;
			this.txtSmtp.Text = "smtp.";
			this.txtSmtp.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown);
			this.txtSmtp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSmtp_KeyPress);
			this.txtSmtp.Enter += new System.EventHandler(this.Enter);
			// 
			// lblSmtp
			// 
			this.lblSmtp.AutoSize = true;
			this.lblSmtp.Location = new System.Drawing.Point(13,25);
			this.lblSmtp.Name = "lblSmtp";
			this.lblSmtp.Size = new System.Drawing.Size(140,17);
			this.lblSmtp.TabIndex = 3;
			this.lblSmtp.Text = "发送服务器(SMTP)地址：";
			// 
			// AdvcPanel
			// 
			this.AdvcPanel.Controls.Add(this.groupBox4);
			this.AdvcPanel.Controls.Add(this.groupBox3);
			this.AdvcPanel.Location = new System.Drawing.Point(4,29);
			this.AdvcPanel.Name = "AdvcPanel";
			this.AdvcPanel.Size = new System.Drawing.Size(336,339);
			this.AdvcPanel.TabIndex = 1;
			this.AdvcPanel.Text = " 企业邮箱[F5] ";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.cbkHangUp);
			this.groupBox4.Controls.Add(this.label14);
			this.groupBox4.Controls.Add(this.txtAutoComm);
			this.groupBox4.Controls.Add(this.label13);
			this.groupBox4.Controls.Add(this.label10);
			this.groupBox4.Controls.Add(this.txtTimeout);
			this.groupBox4.Controls.Add(this.label9);
			this.groupBox4.Location = new System.Drawing.Point(8,130);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(320,102);
			this.groupBox4.TabIndex = 2;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "时间设置";
			// 
			// cbkHangUp
			// 
			this.cbkHangUp.Location = new System.Drawing.Point(16,42);
			this.cbkHangUp.Name = "cbkHangUp";
			this.cbkHangUp.Size = new System.Drawing.Size(280,24);
			this.cbkHangUp.TabIndex = 12;
			this.cbkHangUp.Text = "通讯完毕后挂断拨号";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(232,72);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(73,12);
			this.label14.TabIndex = 11;
			this.label14.Text = "分钟。";
			this.label14.Visible = false;
			// 
			// txtAutoComm
			// 
			this.txtAutoComm.Location = new System.Drawing.Point(168,72);
			this.txtAutoComm.MaxLength = 2;
			this.txtAutoComm.Name = "txtAutoComm";
			this.txtAutoComm.Size = new System.Drawing.Size(56,21);
			this.txtAutoComm.TabIndex = 10;
			this.txtAutoComm.Text = "2";
			this.txtAutoComm.Visible = false;
			this.txtAutoComm.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown);
			this.txtAutoComm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSmtpPort_KeyPress);
			this.txtAutoComm.Enter += new System.EventHandler(this.Enter);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(40,72);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(128,17);
			this.label13.TabIndex = 9;
			this.label13.Text = "自动通讯的间隔时间为";
			this.label13.Visible = false;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(206,22);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(103,17);
			this.label10.TabIndex = 5;
			this.label10.Text = "秒终止本次通讯。";
			// 
			// txtTimeout
			// 
			this.txtTimeout.AutoSize = false;
			this.txtTimeout.Location = new System.Drawing.Point(144,17);
			this.txtTimeout.MaxLength = 2;
			this.txtTimeout.Name = "txtTimeout";
			this.txtTimeout.Size = new System.Drawing.Size(56,19);
			this.txtTimeout.TabIndex = 4;
			this.txtTimeout.Text = "15";
			this.txtTimeout.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown);
			this.txtTimeout.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSmtpPort_KeyPress);
			this.txtTimeout.Enter += new System.EventHandler(this.Enter);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(11,22);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(128,17);
			this.label9.TabIndex = 3;
			this.label9.Text = "数据传输不畅时，等待";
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
			this.groupBox3.Location = new System.Drawing.Point(8,10);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(320,104);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "企业邮箱";
			// 
			// btnSmtpTest
			// 
			this.btnSmtpTest.Location = new System.Drawing.Point(236,72);
			this.btnSmtpTest.Name = "btnSmtpTest";
			this.btnSmtpTest.Size = new System.Drawing.Size(64,23);
			this.btnSmtpTest.TabIndex = 9;
			this.btnSmtpTest.Text = "测试";
			this.btnSmtpTest.Click += new System.EventHandler(this.btnSmtpTest_Click);
			// 
			// txtMailboxPass
			// 
			this.txtMailboxPass.AutoSize = false;
			this.txtMailboxPass.Location = new System.Drawing.Point(80,75);
			this.txtMailboxPass.MaxLength = 100;
			this.txtMailboxPass.Name = "txtMailboxPass";
			this.txtMailboxPass.PasswordChar = '\u002a';
			this.txtMailboxPass.Size = new System.Drawing.Size(144,19);
			this.txtMailboxPass.TabIndex = 8;
			this.txtMailboxPass.Text = "";
			this.txtMailboxPass.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown);
			this.txtMailboxPass.Enter += new System.EventHandler(this.Enter);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(10,78);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(66,17);
			this.label8.TabIndex = 7;
			this.label8.Text = "邮箱密码：";
			// 
			// txtMailboxUser
			// 
			this.txtMailboxUser.AutoSize = false;
			this.txtMailboxUser.Location = new System.Drawing.Point(80,47);
			this.txtMailboxUser.MaxLength = 100;
			this.txtMailboxUser.Name = "txtMailboxUser";
			this.txtMailboxUser.Size = new System.Drawing.Size(219,19);
			this.txtMailboxUser.TabIndex = 6;
			this.txtMailboxUser.Text = "";
			this.txtMailboxUser.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown);
			this.txtMailboxUser.Enter += new System.EventHandler(this.Enter);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(10,50);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(66,17);
			this.label7.TabIndex = 5;
			this.label7.Text = "邮箱账号：";
			// 
			// txtMailboxAddr
			// 
			this.txtMailboxAddr.AutoSize = false;
			this.txtMailboxAddr.Location = new System.Drawing.Point(80,16);
			this.txtMailboxAddr.MaxLength = 100;
			this.txtMailboxAddr.Name = "txtMailboxAddr";
			this.txtMailboxAddr.Size = new System.Drawing.Size(219,19);
			this.txtMailboxAddr.TabIndex = 4;
			this.txtMailboxAddr.Text = "";
			this.txtMailboxAddr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown);
			this.txtMailboxAddr.Enter += new System.EventHandler(this.Enter);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(10,20);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(66,17);
			this.label6.TabIndex = 3;
			this.label6.Text = "邮箱地址：";
			// 
			// SecurityPanel
			// 
			this.SecurityPanel.Controls.Add(this.groupBox6);
			this.SecurityPanel.Location = new System.Drawing.Point(4,29);
			this.SecurityPanel.Name = "SecurityPanel";
			this.SecurityPanel.Size = new System.Drawing.Size(336,313);
			this.SecurityPanel.TabIndex = 2;
			this.SecurityPanel.Text = " 高级设置[F5] ";
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.checkBoxKeyAuth);
			this.groupBox6.Controls.Add(this.checkBoxSign);
			this.groupBox6.Location = new System.Drawing.Point(8,9);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(320,87);
			this.groupBox6.TabIndex = 10;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "数据安全设置";
			// 
			// checkBoxKeyAuth
			// 
			this.checkBoxKeyAuth.Location = new System.Drawing.Point(16,56);
			this.checkBoxKeyAuth.Name = "checkBoxKeyAuth";
			this.checkBoxKeyAuth.Size = new System.Drawing.Size(112,18);
			this.checkBoxKeyAuth.TabIndex = 10;
			this.checkBoxKeyAuth.Text = "使用Key认证";
			// 
			// checkBoxSign
			// 
			this.checkBoxSign.Location = new System.Drawing.Point(16,24);
			this.checkBoxSign.Name = "checkBoxSign";
			this.checkBoxSign.Size = new System.Drawing.Size(112,18);
			this.checkBoxSign.TabIndex = 8;
			this.checkBoxSign.Text = "使用数字签名";
			// 
			// ServicePage
			// 
			this.ServicePage.Controls.Add(this.groupBox8);
			this.ServicePage.Controls.Add(this.groupBox7);
			this.ServicePage.Location = new System.Drawing.Point(4,29);
			this.ServicePage.Name = "ServicePage";
			this.ServicePage.Size = new System.Drawing.Size(336,313);
			this.ServicePage.TabIndex = 4;
			this.ServicePage.Text = "Web通信配置";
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
			this.groupBox8.Location = new System.Drawing.Point(8,88);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(320,144);
			this.groupBox8.TabIndex = 5;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "回执即时通知配置";
			// 
			// txtJabberPass
			// 
			this.txtJabberPass.Location = new System.Drawing.Point(128,112);
			this.txtJabberPass.Name = "txtJabberPass";
			this.txtJabberPass.PasswordChar = '\u002a';
			this.txtJabberPass.Size = new System.Drawing.Size(112,21);
			this.txtJabberPass.TabIndex = 7;
			this.txtJabberPass.Text = "";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(16,112);
			this.label17.Name = "label17";
			this.label17.TabIndex = 6;
			this.label17.Text = "口令";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtJabberUser
			// 
			this.txtJabberUser.Location = new System.Drawing.Point(128,80);
			this.txtJabberUser.Name = "txtJabberUser";
			this.txtJabberUser.Size = new System.Drawing.Size(112,21);
			this.txtJabberUser.TabIndex = 5;
			this.txtJabberUser.Text = "";
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(16,80);
			this.label16.Name = "label16";
			this.label16.TabIndex = 4;
			this.label16.Text = "用户名";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtJabberPort
			// 
			this.txtJabberPort.Location = new System.Drawing.Point(128,48);
			this.txtJabberPort.Name = "txtJabberPort";
			this.txtJabberPort.Size = new System.Drawing.Size(48,21);
			this.txtJabberPort.TabIndex = 3;
			this.txtJabberPort.Text = "";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(16,48);
			this.label15.Name = "label15";
			this.label15.TabIndex = 2;
			this.label15.Text = "服务端口";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtJabberServerIP
			// 
			this.txtJabberServerIP.Location = new System.Drawing.Point(128,16);
			this.txtJabberServerIP.Name = "txtJabberServerIP";
			this.txtJabberServerIP.Size = new System.Drawing.Size(184,21);
			this.txtJabberServerIP.TabIndex = 1;
			this.txtJabberServerIP.Text = "";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(16,16);
			this.label12.Name = "label12";
			this.label12.TabIndex = 0;
			this.label12.Text = "消息服务器地址";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.cbxServiceOrgCode);
			this.groupBox7.Controls.Add(this.label11);
			this.groupBox7.Location = new System.Drawing.Point(8,8);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(320,72);
			this.groupBox7.TabIndex = 4;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Web服务配置";
			// 
			// cbxServiceOrgCode
			// 
			this.cbxServiceOrgCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxServiceOrgCode.Location = new System.Drawing.Point(128,24);
			this.cbxServiceOrgCode.Name = "cbxServiceOrgCode";
			this.cbxServiceOrgCode.Size = new System.Drawing.Size(176,20);
			this.cbxServiceOrgCode.TabIndex = 1;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(16,24);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(104,23);
			this.label11.TabIndex = 0;
			this.label11.Text = "选择开通服务的局";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tpDepute
			// 
			this.tpDepute.Controls.Add(this.cbxDepute);
			this.tpDepute.Controls.Add(this.label5);
			this.tpDepute.Location = new System.Drawing.Point(4,29);
			this.tpDepute.Name = "tpDepute";
			this.tpDepute.Size = new System.Drawing.Size(336,313);
			this.tpDepute.TabIndex = 5;
			this.tpDepute.Text = "代理通讯配置";
			// 
			// cbxDepute
			// 
			this.cbxDepute.Location = new System.Drawing.Point(128,32);
			this.cbxDepute.Name = "cbxDepute";
			this.cbxDepute.Size = new System.Drawing.Size(121,20);
			this.cbxDepute.TabIndex = 1;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(8,32);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(116,17);
			this.label5.TabIndex = 0;
			this.label5.Text = "选择代理企业名称：";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(184,356);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75,24);
			this.btnOk.TabIndex = 1;
			this.btnOk.TabStop = false;
			this.btnOk.Text = "确定(&O)";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(272,356);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75,24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.TabStop = false;
			this.btnCancel.Text = "取消(&C)";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// DlgSetCommParam
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6,14);
			this.ClientSize = new System.Drawing.Size(354,383);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.MainTabbedPane);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSetCommParam";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "通讯参数设置";
			((System.Windows.Forms.Control)this).KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgSetCommParam_KeyDown);

			this.MainTabbedPane.ResumeLayout(false);
			this.MainPanel.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.AdvcPanel.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.SecurityPanel.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.ServicePage.ResumeLayout(false);
			this.groupBox8.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.tpDepute.ResumeLayout(false);
			this.ResumeLayout(false);

		} //end

		/// <summary>
		/// Selecting all on focus lets typed input replace the old value instead of appending to
		/// it.
		/// </summary>
		private void Enter(System.Object sender, System.EventArgs e)
		{
			System.Windows.Forms.TextBox eSender = (System.Windows.Forms.TextBox)sender;
			eSender.SelectAll();
		} //end

		/// <summary>
		/// Enter cycles focus in two loops: SMTP address, SMTP port, POP3 address, POP3 port, and
		/// back; and mailbox address, user, password, timeout, and back. txtAutoComm also jumps to
		/// the mailbox address, and any other sender is ignored.
		/// </summary>
		private void KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode.Equals(System.Windows.Forms.Keys.Enter)) {
				if (sender == (txtSmtp)) {
					this.txtSmtpPort.Focus();
				} else if (sender == (txtSmtpPort)) {
					this.txtPop3.Focus();
				} else if (sender == (txtPop3)) {
					this.txtPop3Port.Focus();
				} else if (sender == (txtPop3Port)) {
					this.txtSmtp.Focus();
				} else if (sender == (txtMailboxAddr)) {
					this.txtMailboxUser.Focus();
				} else if (sender == (txtMailboxUser)) {
					this.txtMailboxPass.Focus();
				} else if (sender == (txtMailboxPass)) {
					this.txtTimeout.Focus();
				} else if (sender == (txtTimeout)) {
					this.txtMailboxAddr.Focus();
				} else if (sender == (txtAutoComm)) {
					this.txtMailboxAddr.Focus();
				}
			}
		} //end

		/// <summary>
		/// Host-name fields reject spaces; every other key passes through.
		/// </summary>
		private void txtSmtp_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == ' ') {
				e.Handled = true;
			}
		} //end

		/// <summary>
		/// Accepts only backspace (char 8) and '0' to '9'. For example '7' passes, 'a' is above '9'
		/// and '-' is below '0', so both are marked handled and dropped.
		/// </summary>
		private void txtSmtpPort_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)8) {
				return;
			} else if (e.KeyChar > '9') {
				e.Handled = true;
			} else if (e.KeyChar < '0') {
				e.Handled = true;
			}
		} //end

		private void DlgSetCommParam_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview lets the form see F5 before the focused control does. The modulo 3 limits
			// cycling to the first three tabs: from index 2 it goes to 0, and from index 3 (Web
			// page) i becomes 4 % 3 = 1.
			if (e.KeyCode.Equals(System.Windows.Forms.Keys.F5)) {
				int i = MainTabbedPane.SelectedIndex;
				i++;
				i %= 3;
				MainTabbedPane.SelectedIndex = i;
			}
		} //end

		/// <summary>
		/// Encodes a checkbox as "1" when checked and "0" otherwise.
		/// </summary>
		private System.String getCheckStatus(System.Windows.Forms.CheckBox cbControl)
		{
			System.Boolean bChecked = true;
			if (cbControl.Checked == bChecked) {
				return "1";
			} else {
				return "0";
			}
		} //end

		private void btnCancel_Click(System.Object sender, System.EventArgs e)
		{
			this.Close();
		} //end

		private void cbUseWebService_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			System.Boolean bChecked = true;
			// Because || binds tighter than ?:, each control is disabled when either mode is on.
			// Both handlers compute the same expression, so the final state does not depend on
			// which one fired last.
			this.groupBox1.Enabled = this.cbUseWebService.Checked || this.chkUseDepute.Checked ? false : true;
			this.groupBox2.Enabled = this.cbUseWebService.Checked || this.chkUseDepute.Checked ? false : true;
			this.groupBox3.Enabled = this.cbUseWebService.Checked || this.chkUseDepute.Checked ? false : true;
			this.groupBox4.Enabled = this.cbUseWebService.Checked || this.chkUseDepute.Checked ? false : true;
			this.comboBoxConfigTemp.Enabled = this.cbUseWebService.Checked || this.chkUseDepute.Checked ? false : true;
			// Clearing the proxy box raises its own CheckedChanged, which recomputes enablement
			// and bDepute; this is how the two modes stay mutually exclusive.
			if (this.cbUseWebService.Checked == bChecked) {
				this.chkUseDepute.Checked = false;
			}
			// Enabling and selecting the Web page brings its settings into view. Unchecking
			// disables that page but leaves the current tab selection alone.
			if (this.cbUseWebService.Checked) {
				this.tpDepute.Enabled = false;
				this.ServicePage.Enabled = true;
				this.MainTabbedPane.SelectedTab = ServicePage;
			} else {
				this.ServicePage.Enabled = false;
			}
		} //end

		private void chkUseDepute_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			System.Boolean bChecked = true;
			this.groupBox1.Enabled = this.cbUseWebService.Checked || 
				this.chkUseDepute.Checked ? false : true;
			this.groupBox2.Enabled = this.cbUseWebService.Checked || 
				this.chkUseDepute.Checked ? false : true;
			this.groupBox3.Enabled = this.cbUseWebService.Checked || 
				this.chkUseDepute.Checked ? false : true;
			this.groupBox4.Enabled = this.cbUseWebService.Checked || 
				this.chkUseDepute.Checked ? false : true;
			this.comboBoxConfigTemp.Enabled = this.cbUseWebService.Checked || 
				this.chkUseDepute.Checked ? false : true;
			// Setting cbUseWebService to false triggers its handler, which re-evaluates the same
			// enablement with both boxes in their new state.
			if (this.chkUseDepute.Checked == bChecked) {
				this.cbUseWebService.Checked = false;
			}	
			// Kept in step with the checkbox so other code can read the proxy mode without
			// touching the control.
			bDepute = this.chkUseDepute.Checked;
			if (this.chkUseDepute.Checked) {
				this.ServicePage.Enabled = false;
				this.tpDepute.Enabled = true;
				this.MainTabbedPane.SelectedTab = tpDepute;
			} else {
				this.tpDepute.Enabled = false;
			}
		} //end

		/// <summary>
		/// Wired in InitializeComponent but has an empty body, so changing tabs has no side effects
		/// here.
		/// </summary>
		private void MainTabbedPane_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
		} //end
	} //end
	// DlgSetCommParam# }}}
}
