/*
 * Shows a small dialog for a data transfer and starts a background worker thread once the dialog
 * is on screen. The constructor turns on a timer, and its first tick repaints the form and calls
 * execComm. execComm starts an InnerThread unless a thread with that thread's name already exists.
 * Callers set the progress bar's maximum and value, post status or log messages, and call LockForm
 * or UnlockForm, which also decide whether the dialog may close.
 */
namespace telberix
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	
	public class DlgIrdexComm:System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ProgressBar pgbStatus;
		private System.Windows.Forms.Timer timerShow;
		private System.Windows.Forms.TextBox txtInfo;
		private System.Windows.Forms.Label lblInfo;
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Running log shown in txtInfo; showMessage only appends to it and never clears it.
		/// </summary>
		private string strTask = "";
		
		public DlgIrdexComm()
		{
			InitializeComponent();
			timerShow.Enabled = true;
		}
		
		[JavaFlags(4)]
		protected override void  Dispose(bool disposing)
		{
			if (disposing && null != components)
				components.Dispose();
			base.Dispose(disposing);
		}
		
		
		
		private void  InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.pgbStatus = new System.Windows.Forms.ProgressBar();
            this.btnOk = new System.Windows.Forms.Button();
            this.timerShow = new System.Windows.Forms.Timer(this.components);
            this.txtInfo = new System.Windows.Forms.TextBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pgbStatus
            // 
            this.pgbStatus.Location = new System.Drawing.Point(0, 48);
            this.pgbStatus.Name = "pgbStatus";
            this.pgbStatus.Size = new System.Drawing.Size(282, 16);
            this.pgbStatus.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(208, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "关闭";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // timerShow
            // 
            this.timerShow.Tick += new System.EventHandler(this.timerShow_Tick);
            // 
            // txtInfo
            // 
            this.txtInfo.BackColor = System.Drawing.Color.LightYellow;
            this.txtInfo.Location = new System.Drawing.Point(8, 80);
            this.txtInfo.Multiline = true;
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.Size = new System.Drawing.Size(280, 112);
            this.txtInfo.TabIndex = 3;
            this.txtInfo.Text = "";
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.ForeColor = System.Drawing.Color.Blue;
            this.lblInfo.Location = new System.Drawing.Point(8, 16);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(0, 17);
            this.lblInfo.TabIndex = 4;
            // 
            // DlgIrdexComm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(296, 80);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.txtInfo);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.pgbStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgIrdexComm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "正在进行数据传输";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.DlgIrdexComm_Closing);
            this.ResumeLayout(false);

		}
		
		
		
		public virtual void  execComm()
		{
			int actualNumThreads = java.lang.Thread.activeCount();
			java.lang.Thread[] threads;
			int i;
			threads = new java.lang.Thread[actualNumThreads];
			// activeCount is only an estimate, so the count enumerate returns is used as the loop
			// bound.
			actualNumThreads = java.lang.Thread.enumerate(threads);
			
			for (i = 0; i < actualNumThreads; i++)
			{
				System.Console.Out.WriteLine(threads[i].getName());
				// Matching on the name set in the InnerThread constructor keeps a second worker
				// from starting while one is alive.
				if (StringImpl.equals(threads[i].getName(), "DlgIrdexComm$InnerThread"))
				{
					return ;
				}
			}
			
			InnerThread irdexComm = new InnerThread(this, this);
			irdexComm.start();
		}
		
		public virtual void  showProgress(int nValue)
		{
			// WinForms throws if the value lies outside Minimum..Maximum, so setProgress should be
			// called first.
			pgbStatus.Value = nValue;
		}
		
		public virtual void  setProgress(int nValue)
		{
			pgbStatus.Maximum = nValue;
		}
		
		public virtual void  LockForm()
		{
			btnOk.Enabled = false;
		}
		
		public virtual void  UnlockForm()
		{
			btnOk.Enabled = true;
		}
		
		/// <summary> 记录传输中间状态于文本框，用于用户查看信息
		/// 
		/// </summary>
		/// <param name="strInfo">传输中间状态
		/// </param>
		public virtual void  showMessage(string strInfo)
		{
			bool WellChecked = true;
			lblInfo.ForeColor = System.Drawing.Color.Black;
			lblInfo.Text = strInfo;
			// A bare line break is appended as is; any other text "x" adds " >> x" plus a line
			// break.
			if (StringImpl.equals(strInfo, "\r\n") == WellChecked)
				strTask = strTask + strInfo;
			else
				strTask = (strTask + " >> " + strInfo) + "\r\n";
			
			txtInfo.ForeColor = System.Drawing.Color.Black;
			txtInfo.Text = strTask;
		}
		
		/// <summary> 显示当前状态
		/// 
		/// </summary>
		/// <param name="strInfo">传输时状态
		/// </param>
		public virtual void  showStatusMessage(string strInfo)
		{
			lblInfo.ForeColor = System.Drawing.Color.Black;
			lblInfo.Text = strInfo;
		}

        private void timerShow_Tick(Object sender, EventArgs e)
		{
			// Turned off first so execComm runs once; Invalidate and Update paint the dialog
			// before the thread starts.
			timerShow.Enabled = false;
			this.Invalidate();
			this.Update();
			execComm();
		}

        private void btnOk_Click(Object sender, EventArgs e)
		{
			this.Close();
		}

        private void DlgIrdexComm_Closing(Object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool WellChecked = true;
			// Locked (button disabled): false^true is true, so closing is cancelled; enabled:
			// true^true is false.
			e.Cancel = btnOk.Enabled ^ WellChecked;
		}
		
		// Inner Class
		[Inner]
		[JavaFlags(33)]
		public class InnerThread : java.lang.Thread
		{
			public InnerThread(telberix.DlgIrdexComm enclosingInstance, telberix.DlgIrdexComm frmParent)
			{
				this.enclosingInstance = enclosingInstance;
				this.frmParent = null;
				// This name must stay equal to the string execComm searches for.
				setName("DlgIrdexComm$InnerThread");
				this.frmParent = frmParent;
			}
			
			public override void  run()
			{
			}
			private telberix.DlgIrdexComm enclosingInstance;

            private DlgIrdexComm frmParent;
		}
	}
}
