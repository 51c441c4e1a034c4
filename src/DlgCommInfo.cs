/*
 * Runs one communication session per trigger on a background Java thread and shows its progress, a
 * task log and an error log in a modal-style dialog. The constructor binds a command to the shared
 * database connection and starts a one-shot timer; its tick calls execComm. execComm refuses to
 * start while a thread with the worker's name is alive, clears the logs and starts InnerThread.
 * The worker locks the buttons, sends and/or receives according to nDirectMode, reports the
 * receipt count, may run an upgrade and licence download, then unlocks. strTask and strError are
 * filled by the worker through Invoke-marshalled methods and shown in txtInfo according to the
 * selected tab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using java.util;
using System.IO;

using DateTime = System.DateTime;

namespace telberix
{
	public partial class  DlgCommInfo : Form
	{
        /// <summary>
        /// Checked only by btnClose_Click: when true, closing first shows a notice and the
        /// public-info dialog.
        /// </summary>
        public bool bPublicInfo = false;
        private System.Windows.Forms.Button btnContinue;
        private System.Windows.Forms.ProgressBar pgbStatus;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox txtInfo;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Timer timerShow;
        private System.ComponentModel.IContainer components;
        private string strName = "";
        public int nShow=0;

        /// <summary>
        /// Read by the worker's switch: 1 sends, 2 receives, 3 sends then receives only if sending
        /// returned -1 or more; any other value does neither but still clears and reports.
        /// </summary>
        private int nDirectMode=0;

        /// <summary>
        /// Task log shown on tab 0 and error log shown on tab 1; each grows by appending, and only
        /// clearMessage empties them.
        /// </summary>
        private string strTask = "";
        private string strError = "";
        /// <summary>
        /// Time of the last UnlockForm, used by the 15-second Continue throttle; before any unlock
        /// it holds default(DateTime), so the throttle check passes.
        /// </summary>
        private DateTime currDt;

        private com.ms.wfc.data.Command stmt = null;
        private com.ms.wfc.data.Recordset rtst = null;

        public DlgCommInfo(string strTitle, int nDirectMode) : base()
		{
			//
			// Required for Win32 Form Designer support
			//
			InitializeComponent();

			// 创建返回Recordset 对象用的object
			// stmt.getConnection() 可以得到Command对象中的connection的属性，然后调用connection的
			// CreateRecordset()在connection下创建Recordset对象，因此create的Recordset对象中的connection
			// 和stmt的connection是一样的。
			// 由于之前在Connection类中设置了全局的Cursor类型，所以这里也是在connection的基础上创建的Cursor,
			stmt = new com.ms.wfc.data.Command();
            
            stmt.setActiveConnection(ClsDataBaseCheck.getConn());



            showTitle(strTitle);
            this.nDirectMode = nDirectMode;

            // Defers the first session by the timer's 1000 ms interval; the tick disables the
            // timer, so it fires once.
            timerShow.Enabled = true;
		}

		/// <summary>
		/// The running check and clearMessage touch no Invoke guard, so this must be called on the
		/// UI thread, as the timer and Continue button do.
		/// </summary>
		public virtual void execComm()
		{
			
			// 检查线程是否正在执行通讯
			int nThreadCount;
			java.lang.Thread[] ts;
			// activeCount is an estimate, so only the slots that enumerate fills are looked at.
			nThreadCount = java.lang.Thread.activeCount();
			ts = new java.lang.Thread[nThreadCount];
			nThreadCount = java.lang.Thread.enumerate(ts);

			for(int i=0;i<nThreadCount;i++)
			{
				java.lang.System.@out.println(ts[i].getName());
                // This name is set by InnerThread's constructor; the two strings must stay equal
                // or a second session could start alongside a running one.
                if (ts[i].getName().Equals("DlgCommInfo$InnerThread"))
				{
					return;
				}
			}

			// Runs before the worker starts, so the new session's messages are not mixed with the
			// previous ones.
			clearMessage();

            // The same dialog is passed as owner and parent; the worker uses one for UI calls and
            // the other for upgrade and licence work.
            new InnerThread(this, this).start();

		}

        public class InnerThread : java.lang.Thread
        {
            private DlgCommInfo frmParent;
            private DlgCommInfo owner;

            public InnerThread(DlgCommInfo owner, DlgCommInfo frmParent)
            {
                this.owner = owner;
                this.setName("DlgCommInfo$InnerThread");
                this.frmParent = frmParent;
            }

            public override void run()
            {
                // Disabling both buttons also blocks closing, because DlgCommInfo_Closing cancels
                // while Continue is disabled.
                frmParent.LockForm();
                int retcode = 0;

                CommInterface objComm;
                objComm = CommFactory.Create(frmParent);
                // 审批需要
                if (GlobalFunc.getSwitchState("TELBERIX", "Approved", false))
                {
                    // With the approval switch on, the factory's choice is replaced by the
                    // SMTP/POP3 implementation.
                    objComm = new CommSmtpPackPop3(frmParent);
                }
                

                frmParent.Invoke(new MethodInvoker(frmParent.Show));
                frmParent.Invoke(new MethodInvoker(frmParent.Update));

                // A nonzero result ends the session at once: buttons unlock and the error tab is
                // shown, with no ClearComm and no receipt report.
                retcode = objComm.InitComm();
                if (retcode != 0)
                {
                    frmParent.UnlockForm();
                    frmParent.setShowPos(1);
                }
                else
                {
                    // Example for mode 3: SendData returns -1, so ReceiveData is skipped and the
                    // error tab is selected.
                    switch (frmParent.nDirectMode)
                    {
                        case 1:
                            retcode = objComm.SendData();
                            if (retcode < 0)
                            {
                                frmParent.setShowPos(1);
                            }
                            break;
                        case 2:
                            retcode = objComm.ReceiveData();
                            if (retcode < 0)
                            {
                                frmParent.setShowPos(1);
                            }
                            break;
                        case 3:
                            retcode = objComm.SendData();
                            if (retcode > -1)
                            {
                                retcode = objComm.ReceiveData();
                            }
                            if (retcode < 0)
                            {
                                frmParent.setShowPos(1);
                            }
                            break;
                        default:
                            break;
                    }

                    objComm.ClearComm();

                    // An empty count is reported as "0" receipts.
                    string rspCount = objComm.Get_strRspCount();
                    if (rspCount.Equals(""))
                    {
                        rspCount = "0";
                    }

                    string strInfo = "收到" + rspCount + "条回执信息";
                    frmParent.showMessage(strInfo);

                    // The upgrade and licence block runs only when bGetSendTypeState is false and
                    // the need-upgrade flag is set.
                    if ((!objComm.bGetSendTypeState()) && GlobalParam.getNeedUpgrade() == true)
                    {
                        frmParent.showMessage("\r\n");
                        strInfo = "共收到：" + rspCount + "条回执";
                        frmParent.showWarning(strInfo);

                        if (GlobalFunc.getSwitchState("telberix", "UUG_CTL", false) == true)
                        {
                            // execUpgrade marshals to the UI thread and shows a modal dialog, so
                            // this worker waits until that dialog closes.
                            owner.execUpgrade();
                        }
                        else
                        {
                            // 没有更新控件，自动升级返回错误信息
                            if (File.Exists(GlobalParam.getCurrentDir() + "\\NTDownload\\errtemp.xml"))
                            {								
                                owner.execUpgrade();
                                // The marker file is deleted only after the upgrade dialog
                                // returns, so a failed run leaves it for the next session.
                                File.Delete(GlobalParam.getCurrentDir() + "\\NTDownload\\errtemp.xml");
                            }
                        }
                        GlobalParam.setNeedUpgrade(true);

                        // 下载License文件
                        retcode = owner.downloadLicense();							
                        if (retcode == 0)
                        {
                            GlobalParam.setLicenseNeedUpgrade(retcode != 0 ? false : true);
                            GlobalParam.loadLicense();
                        }

                        if (GlobalParam.getLicenseNeedUpgrade() == true)
                        {
                            File.Delete(GlobalParam.strLicenseFile);
                            GlobalParam.loadLicense();
                        }
                    }
                    frmParent.UnlockForm();
                    // Any nonzero retcode selects the error tab, including a positive value
                    // returned by SendData or ReceiveData.
                    if (retcode != 0)
                    {
                        frmParent.setShowPos(1);
                    }
                }
            }
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
			base.Dispose(disposing);
		}

        /// <summary>
        /// txtInfo sits below the tab control, not inside a page; both tabs share it, and switching
        /// tabs swaps its text and colour.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnContinue = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.pgbStatus = new System.Windows.Forms.ProgressBar();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.txtInfo = new System.Windows.Forms.TextBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.timerShow = new System.Windows.Forms.Timer(this.components);
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnContinue
            // 
            this.btnContinue.Location = new System.Drawing.Point(324, 5);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(88, 23);
            this.btnContinue.TabIndex = 3;
            this.btnContinue.TabStop = false;
            this.btnContinue.Text = "继续(&T)";
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(324, 34);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(88, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.TabStop = false;
            this.btnClose.Text = "关闭(&C)";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pgbStatus
            // 
            this.pgbStatus.Location = new System.Drawing.Point(5, 80);
            this.pgbStatus.Name = "pgbStatus";
            this.pgbStatus.Size = new System.Drawing.Size(408, 16);
            this.pgbStatus.TabIndex = 5;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPage1);
            this.tabControl.Controls.Add(this.tabPage2);
            this.tabControl.ItemSize = new System.Drawing.Size(84, 25);
            this.tabControl.Location = new System.Drawing.Point(4, 104);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(411, 40);
            this.tabControl.TabIndex = 6;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 29);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(403, 7);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "  任务信息  ";
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 29);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(403, 7);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "  错误信息  ";
            // 
            // txtInfo
            // 
            this.txtInfo.AutoSize = false;
            this.txtInfo.BackColor = System.Drawing.SystemColors.Window;
            this.txtInfo.Location = new System.Drawing.Point(4, 144);
            this.txtInfo.Multiline = true;
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtInfo.Size = new System.Drawing.Size(411, 242);
            this.txtInfo.TabIndex = 7;
            this.txtInfo.Text = "";
            this.txtInfo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtInfo_KeyPress);
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(11, 32);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(304, 40);
            this.lblInfo.TabIndex = 9;
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new System.Drawing.Point(11, 8);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(304, 23);
            this.lblTitle.TabIndex = 8;
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timerShow
            // 
            this.timerShow.Interval = 1000;
            this.timerShow.Tick += new System.EventHandler(this.timerShow_Tick);
            // 
            // DlgCommInfo
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(419, 391);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.txtInfo);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.pgbStatus);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnContinue);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgCommInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "正在进行数据传输";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.DlgCommInfo_Closing);
            this.Closed += new System.EventHandler(this.DlgCommInfo_Closed);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

		public virtual void setName(string strName)
		{
			this.strName = strName;
		}

		public virtual string getName()
		{
			return strName;
		}

		/// <summary>
		/// Takes effect on the next worker run, which reads nDirectMode when it reaches its switch.
		/// </summary>
		public virtual void setDirectMode(int nDirectMode)
		{
			this.nDirectMode = nDirectMode;
		}

		public virtual void LockForm()
		{
			// When called from the worker, this re-runs itself on the UI thread through Invoke and
			// blocks the caller until done.
			if (InvokeRequired) { Invoke(new MethodInvoker(LockForm)); return; }
			btnContinue.Enabled = false;
			btnClose.Enabled = false;
		}

		public virtual void UnlockForm()
		{
			if (InvokeRequired) { Invoke(new MethodInvoker(UnlockForm)); return; }
            // Stamps the unlock time that btnContinue_Click compares against.
            currDt = DateTime.Now;
			
			btnContinue.Enabled = true;
			btnClose.Enabled = true;
		}

		public virtual void showTitle(string strTitle)
		{
			lblTitle.Text = strTitle;
		}

		public virtual Label getLable() 
		{
			return null;
		}

		/// <summary>
		/// A lone "\r\n" is appended as a blank line; other text becomes " &gt;&gt; text\r\n".
		/// Example: "a", "\r\n", "b" gives " &gt;&gt; a\r\n\r\n &gt;&gt; b\r\n". txtInfo is set to
		/// the task log whichever tab is selected.
		/// </summary>
		public virtual void showMessage(string strInfo)
		{
			if (InvokeRequired) { Invoke(new Action<string>(showMessage), strInfo); return; }
			
			lblInfo.ForeColor = Color.Black;
			lblInfo.Text = strInfo;
			if (strInfo.Equals("\r\n") == true)
			{
				this.strTask = this.strTask + strInfo;
			}
			else
			{
				this.strTask = this.strTask + " >> " + strInfo+ "\r\n";
			}

			txtInfo.ForeColor = Color.Black;
			txtInfo.Text = strTask;
		}

		/// <summary>
		/// Changes only the label; the task log is left untouched.
		/// </summary>
		public virtual void showStatusMessage(string strInfo) 
		{
			if (InvokeRequired) { Invoke(new Action<string>(showStatusMessage), strInfo); return; }
			lblInfo.ForeColor = Color.Black;
			lblInfo.Text = strInfo;
		}

		/// <summary>
		/// Same logging as showMessage, but the label turns blue.
		/// </summary>
		public virtual void showWarning(string strInfo) 
		{
			if (InvokeRequired) { Invoke(new Action<string>(showWarning), strInfo); return; }
			lblInfo.ForeColor = Color.Blue;
			lblInfo.Text = strInfo;
			if (strInfo.Equals("\r\n") == true)
			{
				this.strTask = this.strTask + strInfo;
			}
			else
			{
				this.strTask = this.strTask + " >> " + strInfo+ "\r\n";
			}

            txtInfo.ForeColor = Color.Black;
			txtInfo.Text = strTask;			
		}

		/// <summary>
		/// Only appends to strError without touching controls; the text appears when setShowPos or
		/// a tab change selects tab 1. Example: showError(3, "x", "p") adds "\r\n &gt;&gt;
		/// 错误位置：p\r\n &gt;&gt; 错误代码：3\r\n &gt;&gt; 错误信息：x\r\n".
		/// </summary>
		public virtual void showError( int errorCode, string errorDetail, string errorPos ) 
		{
            string errorInfo =
                "\r\n >> 错误位置：" + errorPos + "\r\n" +
                " >> 错误代码：" + errorCode + "\r\n" +
                " >> 错误信息：" + errorDetail  + "\r\n";

            strError = strError + errorInfo;
		}

		public virtual void setShowPos(int nPos)
		{
			if (InvokeRequired) { Invoke(new Action<int>(setShowPos), nPos); return; }
			int nCurPos = tabControl.SelectedIndex;
			// Setting SelectedIndex to its current value raises no SelectedIndexChanged, so the
			// text is refreshed here directly; otherwise the event handler refreshes it.
			if (nCurPos == nPos)
			{
				if (nPos==0)
				{
					txtInfo.ForeColor = Color.Black;
					txtInfo.Text = strTask;
				}
				else
				{
					txtInfo.ForeColor = Color.Red;
					txtInfo.Text = strError;
				}
			}
			else
			{
				tabControl.SelectedIndex = nPos;
			}
		}

		public virtual void clearMessage()
		{
			// Selecting tab 0 may fire the handler with the old log, so the text and logs are
			// cleared after it.
			tabControl.SelectedIndex = 0;
			pgbStatus.Value = 0;
			txtInfo.Text = "";
			strTask = "";
			strError = "";
		}

		public virtual void showProgress(int nValue)
		{
			if (InvokeRequired) { Invoke(new Action<int>(showProgress), nValue); return; }
			// The value must lie within the bar's range set through setProgress, or ProgressBar
			// throws ArgumentOutOfRangeException.
			pgbStatus.Value = nValue;
		}

		public virtual void setProgress(int nValue)
		{
			if (InvokeRequired) { Invoke(new Action<int>(setProgress), nValue); return; }
			pgbStatus.Maximum = nValue;
		}

		public virtual void execUpgrade()
		{
			if (InvokeRequired) { Invoke(new MethodInvoker(execUpgrade)); return; }
			// The upgrade dialog gets fresh structs holding only ModuleID and ModuleVersion, not
			// GlobalParam's module objects.
			Vector vec = new Vector();
		
			Vector newVec = GlobalParam.getModuleList();
			int nModuleCount = newVec.size();
			for (int i = 0; i < nModuleCount; i++)
			{
				ModuleInfoStruct myModuleInfo = (ModuleInfoStruct)newVec.elementAt(i);
				ModuleInfoStruct newModuleInfo = new ModuleInfoStruct();
				newModuleInfo.ModuleID = myModuleInfo.ModuleID;
				newModuleInfo.ModuleVersion =myModuleInfo.ModuleVersion;
				vec.addElement(newModuleInfo);
			}

			DlgUpgradeProc dlgUP = new DlgUpgradeProc(vec, DlgUpgradeProc.TYPE_UPGRADE);
			dlgUP.ShowDialog();
		}

		private void btnContinue_Click(object sender, EventArgs e)
		{
            // Runs only when more than 15 s have passed since the last unlock. Example: unlocked
            // at t, a click at t+10 s shows the message and a click at t+16 s starts a session.
            if (DateTime.Compare(currDt.AddSeconds(15), DateTime.Now) < 0)
            {
                execComm();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("太频繁了，请等15秒后再重试...");
            }
		}

		private void DlgCommInfo_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing is refused exactly while the buttons are locked, between LockForm and
			// UnlockForm.
			e.Cancel = btnContinue.Enabled==false;	// 禁止按钮才禁止关闭
		}

		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			int nCurPos = tabControl.SelectedIndex;
            if (nCurPos == 0)
            {
                txtInfo.ForeColor = Color.Black;
                txtInfo.Text = strTask;
            }
            else
            {
                txtInfo.ForeColor = Color.Red;
                txtInfo.Text = strError;
            }

		}

		private void txtInfo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Discards every typed character, so the log cannot be edited by typing.
			e.Handled = true;
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
            if (bPublicInfo)
            {
                System.Windows.Forms.MessageBox.Show(this, "收到新的公告信息，浏览公告", "公告提醒", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                // If the communication connection cannot be opened, the dialog stays open.
                if(GlobalParam.openCommConn()!=0)
                    return;
                DlgPublicInfo frmPublicInfo = new DlgPublicInfo(this, DlgPublicInfo.PUBLICINFO);
                frmPublicInfo.ShowDialog();
            }
            this.Close();
		}

        private void timerShow_Tick(object sender, System.EventArgs e)
        {
            // Disabling the timer first makes this tick run once; Invalidate and Update repaint
            // the form before the session starts.
            timerShow.Enabled = false;
            this.Invalidate();
            this.Update();

            execComm();
        }


		private void DlgCommInfo_Closed(object sender, System.EventArgs e)
		{
			// Stops the timer so that a tick still pending when the dialog closes does not start a
			// session.
			timerShow.Enabled = false;
		}

		/// <summary>
		/// Asks the licence server for this enterprise's licence ("0;licence" or "code;reason")
		/// and saves it as the licence file; a refusal goes to the error tab.
		/// </summary>
		private int downloadLicense()
		{
			string strReply;
			try
			{
				telberix.webservice.WebReference.LicenseService service = new telberix.webservice.WebReference.LicenseService();
				service.Url = GlobalFunc.getPrivateProfilestring("Comm", "LicenseServiceUrl", GlobalParam.strParamFile);
				service.Timeout = GlobalParam.iWebServiceTimeOut;
				strReply = service.downloadLicense(GlobalFunc.getPrivateProfilestring("RegInfo", "CorpCode", GlobalParam.strRegFile), GlobalParam.GetCorpPassword());
			}
			catch (System.Exception ex)
			{
				// Exceptions become a "-1;message" reply so they take the same refusal path as a
				// server refusal.
				strReply = "-1;" + ex.Message;
			}
			int nPos = strReply.IndexOf(';');
			if (!strReply.StartsWith("0"))
			{
				int nCode = -1;
				// Example: "3;expired" gives code 3 and detail "expired". For "x;bad" TryParse
				// fails and leaves 0, which is returned as -1, so a failure never yields 0.
				int.TryParse(nPos < 0 ? strReply : strReply.Substring(0, nPos), out nCode);
				showError(nCode, nPos < 0 ? strReply : strReply.Substring(nPos + 1), "下载License");
				return nCode == 0 ? -1 : nCode;
			}
			// Writes the text after the first ';'; if no ';' is present, nPos is -1 and the whole
			// reply is written.
			File.WriteAllText(GlobalParam.strLicenseFile, strReply.Substring(nPos + 1));
			return 0;
		}
    }
}
