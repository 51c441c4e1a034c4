/*
 * Edits one ten-character registration number and reports the outcome through public fields. The
 * caller passes the combined existing numbers, the current number and a count, and the text box
 * starts with the current number. btnOk_Click trims and validates the input, sets nResult to 1
 * only for a new, non-duplicate number, may run a database backup, and closes. Cancel restores
 * strRegNo to the old value and leaves nResult at 0.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace telberix
{
	using AssemblyInfo = com.ms.wfc.app.AssemblyInfo;
	public class DlgModiRegNo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox txtRegNo;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		public System.String strRegNo;
		public System.String strOldNo;
		public System.String strAllNo;
		public int nCount;
		/// <summary>
		/// 0 means unchanged or cancelled; 1 means strRegNo holds a newly accepted number. The
		/// caller reads this after the dialog closes.
		/// </summary>
		public int nResult;
		
		private System.ComponentModel.Container components;
		
		public DlgModiRegNo(System.String strAllNo, System.String strNo, int nNum)
		{
			strRegNo = "";
			strOldNo = "";
			this.strAllNo = "";
			nCount = 0;
			nResult = 0;
			components = null;
			InitializeComponent();
			strRegNo = strNo;
			strOldNo = strNo;
			nCount = nNum;
			this.strAllNo = strAllNo;
			initData();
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtRegNo = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.txtRegNo);
			this.groupBox1.Location = new System.Drawing.Point(5, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(283, 59);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 26);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(66, 17);
			this.label1.TabIndex = 1;
			this.label1.Text = "质检注册号";
			this.txtRegNo.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txtRegNo.Location = new System.Drawing.Point(96, 22);
			this.txtRegNo.MaxLength = 10;
			this.txtRegNo.Name = "txtRegNo";
			this.txtRegNo.Size = new System.Drawing.Size(176, 21);
			this.txtRegNo.TabIndex = 0;
			this.txtRegNo.Text = "";
			this.btnOk.Location = new System.Drawing.Point(65, 73);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "确定";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			this.btnCancel.Location = new System.Drawing.Point(153, 73);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(292, 103);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgModiRegNo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "修改";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		
		public virtual void  initData()
		{
			txtRegNo.Text = strRegNo;
		}
		
		private void  btnOk_Click(System.Object sender, System.EventArgs e)
		{
			// The trimmed text is stored before validation, so after a rejected attempt strRegNo
			// holds that input until OK succeeds or Cancel resets it.
			strRegNo = com.ms.vjsharp.lang.StringImpl.trim(txtRegNo.Text);
			if (strRegNo.Equals(""))
			{
				System.Windows.Forms.MessageBox.Show(this, "注册号码不能为空！", "信息提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				return ;
			}
			int iLen = com.ms.vjsharp.lang.StringImpl.length(strRegNo);
			// MaxLength 10 caps the input, so this check rejects only shorter numbers, for example
			// nine characters after trimming.
			if (iLen != 10)
			{
				System.Windows.Forms.MessageBox.Show(this, "注册号码长度不符！", "信息提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				return ;
			}
			if (strRegNo.Equals(strOldNo))
			{
				nResult = 0;
				this.Close();
			}
			else
			{
				// A substring search: any occurrence of the new number inside strAllNo counts as a
				// duplicate.
				if (com.ms.vjsharp.lang.StringImpl.indexOf(strAllNo, strRegNo) >= 0)
				{
					System.Windows.Forms.MessageBox.Show(this, "注册号码不能重复！", "信息提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					return ;
				}
				nResult = 1;
				//按设置备份数据库
				try
				{
					// The backup runs when the call with false returns true or the call with true
					// returns false. An AdoException is only written to the console, and the
					// dialog still closes with nResult 1.
					if (telberix.GlobalFunc.getSwitchState("TELBERIX", "Autobackupe", false) || !telberix.GlobalFunc.getSwitchState("TELBERIX", "Autobackupe", true))
					{
						DataBackUpModule.clsDatabasehandle dataBackup = null;
						dataBackup = new DataBackUpModule.clsDatabasehandle();
						dataBackup.set_config_mid();
					}
				}
				catch (com.ms.wfc.data.AdoException ex)
				{
					System.Console.WriteLine(ex.ToString());
				}
				
				this.Close();
			}
		}
		
		private void  btnCancel_Click(System.Object sender, System.EventArgs e)
		{
			strRegNo = strOldNo;
			nResult = 0;
			this.Close();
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
