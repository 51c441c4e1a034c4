/*
 * Shows progress while a worker thread opens the Irdex connection, and keeps the dialog open until
 * that work ends. The constructor starts timerShow, whose first tick turns itself off, repaints
 * and calls execComm. execComm starts an InnerThread unless a thread with the same name is already
 * running. The thread drives the form through LockForm, setProgress, showProgress, showMessage and
 * UnlockForm, each of which re-invokes itself on the UI thread when called from elsewhere. While
 * the Close button is disabled, the Closing handler cancels every close.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace telberix
{
	using AssemblyInfo = com.ms.wfc.app.AssemblyInfo;
	public class DlgIrdexComm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ProgressBar pgbStatus;
		private System.Windows.Forms.Timer timerShow;
		/// <summary>
		/// Running log of the messages shown in txtInfo; only showMessage appends to it.
		/// </summary>
		private System.String strTask;
		private System.Windows.Forms.TextBox txtInfo;
		private System.Windows.Forms.Label lblInfo;
		
		/// <summary>Required designer variable.</summary>
		private System.ComponentModel.IContainer components;
		
		public DlgIrdexComm()
		{
			strTask = "";
			InitializeComponent();
			// Deferring the work to the timer lets the form appear and paint before the worker
			// starts.
			timerShow.Enabled = true;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		protected override void  Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		private void  InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pgbStatus = new System.Windows.Forms.ProgressBar();
			this.btnOk = new System.Windows.Forms.Button();
			this.timerShow = new System.Windows.Forms.Timer(this.components);
			this.txtInfo = new System.Windows.Forms.TextBox();
			this.lblInfo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.pgbStatus.Location = new System.Drawing.Point(0, 48);
			this.pgbStatus.Name = "pgbStatus";
			this.pgbStatus.Size = new System.Drawing.Size(282, 16);
			this.pgbStatus.TabIndex = 1;
			this.btnOk.Location = new System.Drawing.Point(208, 8);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "关闭";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			this.timerShow.Tick += new System.EventHandler(this.timerShow_Tick);
			this.txtInfo.BackColor = System.Drawing.Color.LightYellow;
			this.txtInfo.Location = new System.Drawing.Point(8, 80);
			this.txtInfo.Multiline = true;
			this.txtInfo.Name = "txtInfo";
			this.txtInfo.Size = new System.Drawing.Size(280, 112);
			this.txtInfo.TabIndex = 3;
			this.txtInfo.Text = "";
			this.lblInfo.AutoSize = true;
			this.lblInfo.ForeColor = System.Drawing.Color.Blue;
			this.lblInfo.Location = new System.Drawing.Point(8, 16);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(0, 17);
			this.lblInfo.TabIndex = 4;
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
		#endregion
		
		public virtual void  execComm()
		{
			// activeCount is only an estimate, so the loop is bounded by enumerate's return value
			// rather than the array length. Every thread name is also printed to the console.
			int threadCount = java.lang.Thread.activeCount();
			java.lang.Thread[] threads = new java.lang.Thread[threadCount];
			threadCount = java.lang.Thread.enumerate(threads);
			for (int i = 0; i < threadCount; i++)
			{
				java.lang.System.@out.println(threads[i].getName());
				// Matches the name InnerThread gives itself, so a call made while one is running
				// starts nothing.
				if (com.ms.vjsharp.lang.StringImpl.equals(threads[i].getName(), "DlgIrdexComm$InnerThread"))
				{
					return ;
				}
			}
			new DlgIrdexComm.InnerThread(this, this).start(); //调用子线程
		}
		
		public virtual void  showProgress(int nValue)
		{
			// Invoke is synchronous, so the worker thread waits until the UI thread has applied
			// the value.
			if (InvokeRequired) { Invoke(new Action<int>(showProgress), nValue); return; }
			pgbStatus.Value = nValue;
		}
		
		public virtual void  setProgress(int nValue)
		{
			if (InvokeRequired) { Invoke(new Action<int>(setProgress), nValue); return; }
			pgbStatus.Maximum = nValue;
		}
		
		public virtual void  LockForm()
		{
			if (InvokeRequired) { Invoke(new MethodInvoker(LockForm)); return; }
			btnOk.Enabled = false;
		}
		
		public virtual void  UnlockForm()
		{
			if (InvokeRequired) { Invoke(new MethodInvoker(UnlockForm)); return; }
			btnOk.Enabled = true;
		}
		
		public virtual void  showMessage(System.String strInfo)
		{
			if (InvokeRequired) { Invoke(new Action<string>(showMessage), strInfo); return; }
			lblInfo.ForeColor = System.Drawing.Color.Black;
			lblInfo.Text = strInfo;
			// A bare line break is appended unchanged; anything else becomes " >> text" plus a
			// line break. For example, "A" followed by a line break leaves " >> A\r\n\r\n" in the
			// log.
			if (com.ms.vjsharp.lang.StringImpl.equals(strInfo, "\r\n"))
			{
				strTask += strInfo;
			}
			else
			{
				strTask += " >> " + strInfo + "\r\n";
			}
			txtInfo.ForeColor = System.Drawing.Color.Black;
			txtInfo.Text = strTask;
		}
		public virtual void  showStatusMessage(System.String strInfo)
		{//不写入任务进程
			if (InvokeRequired) { Invoke(new Action<string>(showStatusMessage), strInfo); return; }
			lblInfo.ForeColor = System.Drawing.Color.Black;
			lblInfo.Text = strInfo;
		}
		private void  timerShow_Tick(System.Object sender, System.EventArgs e)
		{
			// Disabled first so that the tick fires only once.
			timerShow.Enabled = false;
			this.Invalidate();
			this.Update();
			execComm();
		}
		
		private void  btnOk_Click(System.Object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		/// <summary>
		/// Cancels the close whenever btnOk is disabled, which LockForm keeps it for the worker's
		/// whole run. This also covers the title-bar close.
		/// </summary>
		private void  DlgIrdexComm_Closing(System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			//锁定状态 不可关闭
			e.Cancel = !btnOk.Enabled;
		}
		
		[com.ms.vjsharp.cor.InnerAttribute()]
		[com.ms.vjsharp.cor.JavaFlags(33)]
		public class InnerThread : java.lang.Thread
		{
			private DlgIrdexComm frmParent;
			
			[com.ms.vjsharp.cor.JavaFlags(32770)]
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			private DlgIrdexComm outerForm;
			/// <summary>
			/// execComm passes the same form as both arguments; run works only through frmParent.
			/// </summary>
			public InnerThread(DlgIrdexComm outer, DlgIrdexComm frmParent)
			{
				
				outerForm = outer;
				this.frmParent = null;
				setName("DlgIrdexComm$InnerThread");

				this.frmParent = frmParent;
			}
			
			/// <summary>
			/// Opens the Irdex connection with the form locked, showing each step and the
			/// outcome.
			/// </summary>
			public override void  run()
			{
				frmParent.LockForm();
				// A maximum of 2 matches the two progress steps: 1 before the connection attempt
				// and 2 after it.
				frmParent.setProgress(2);
				frmParent.showMessage("正在连接交换平台");
				frmParent.showProgress(1);
				CommIrdexCon.Instance().OpenConnection();
				frmParent.showProgress(2);
				// The final message describes the connection state that GlobalParam reports after
				// OpenConnection returns.
				frmParent.showMessage(IrdexError.getIrdexDesc(GlobalParam.GetIrdexConnState()));
				frmParent.UnlockForm();
			}
			
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[com.ms.vjsharp.cor.JavaFlags(4227077)]
			public override System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
		}
		
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
