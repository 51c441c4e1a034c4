/*
 * Lets the user pick another module whose communication parameters already exist, and reports that
 * module's ID back to the calling settings dialog. The two-argument constructor opens a command on
 * the shared connection and runs InitData. InitData fills three parallel lists from Comm_Param:
 * module IDs, display names and the list box rows. btnOK_Click maps the selected row index back
 * into the ID list, writes the ID to the parent's copymoduleid and closes with DialogResult OK.
 * Cancel just closes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace telberix
{
	using AssemblyInfo = com.ms.wfc.app.AssemblyInfo;
	public partial class DlgCopyCommParam : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancle;
		private System.String strModuleID;
		private com.ms.wfc.data.Command stmt;
		private com.ms.wfc.data.Recordset rtst;
		public System.Data.DataRow retCopyDataRow;
		private System.Windows.Forms.ListBox listBox1;
		
		/// <summary>
		/// Index-aligned with listBox1.Items: entry i here is the ID behind row i of the list box.
		/// The two must be filled together, and the list box must keep insertion order.
		/// </summary>
		private System.Collections.ArrayList moduleidlist;
		private System.Collections.ArrayList modulenamelist;
		private telberix.DlgSetCommParam fatherForm;
		
		/// <summary>Required designer variable.</summary>
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Builds only the controls, so stmt and both lists stay null. InitData and the OK lookup
		/// work only after the two-argument constructor.
		/// </summary>
		public DlgCopyCommParam()
		{
			strModuleID = "";
			stmt = null;
			rtst = null;
			retCopyDataRow = null;
			moduleidlist = null;
			modulenamelist = null;
			fatherForm = null;
			InitializeComponent();
		}
		
		public DlgCopyCommParam(System.String moduleID, telberix.DlgSetCommParam fatherform)
		{
			strModuleID = "";
			stmt = null;
			rtst = null;
			retCopyDataRow = null;
			moduleidlist = null;
			modulenamelist = null;
			fatherForm = null;
			InitializeComponent();
			stmt = new com.ms.wfc.data.Command();
			stmt.setActiveConnection(telberix.ClsDataBaseCheck.getConn());
			strModuleID = moduleID;
			modulenamelist = new System.Collections.ArrayList();
			moduleidlist = new System.Collections.ArrayList();
			fatherForm = fatherform;
			InitData();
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
			this.label1 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancle = new System.Windows.Forms.Button();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(131, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "选择复制来源业务模块:";
			this.btnOK.Location = new System.Drawing.Point(143, 205);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "确定(&O)";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancle.Location = new System.Drawing.Point(224, 205);
			this.btnCancle.Name = "btnCancle";
			this.btnCancle.Size = new System.Drawing.Size(75, 23);
			this.btnCancle.TabIndex = 2;
			this.btnCancle.Text = "取消(&C)";
			this.btnCancle.UseVisualStyleBackColor = true;
			this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
			this.listBox1.FormattingEnabled = true;
			this.listBox1.ItemHeight = 12;
			this.listBox1.Location = new System.Drawing.Point(14, 44);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(285, 148);
			this.listBox1.TabIndex = 3;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(314, 240);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.btnCancle);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgCopyCommParam";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "复制通讯参数";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		#endregion
		
		
		private void  btnCancle_Click(System.Object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		/// <summary>
		/// Lists the other modules that have saved settings, by their names in the host's module
		/// list.
		/// </summary>
		private void InitData()
		{
			// The parameter excludes the current module, so it never appears as its own copy
			// source. ORDER BY sets the display order of the rows.
			stmt.setCommandText("SELECT ModuleID FROM Comm_Param WHERE ModuleID <> ? ORDER BY ModuleID");
			rtst = stmt.execute(new object[] { strModuleID });
			while (!rtst.getEOF())
			{
				System.String strID = rtst.getField(0).getString();
				// Falls back to the raw ID when no entry in the module list matches. If several
				// entries match, the last one wins because the loop does not break.
				System.String strName = strID;
				java.util.Vector modules = GlobalParam.getModuleList();
				for (int i = 0; i < modules.size(); i++)
				{
					ModuleInfoStruct module = (ModuleInfoStruct) modules.elementAt(i);
					if (module.ModuleID.Equals(strID))
						strName = module.ModuleName;
				}
				moduleidlist.Add(strID);
				modulenamelist.Add(strName);
				listBox1.Items.Add(strName);
				rtst.moveNext();
			}
			rtst.close();
		}

		/// <summary>
		/// Hands the chosen module to the settings dialog and closes; with none chosen it says so
		/// and stays open.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (listBox1.SelectedIndex < 0)
			{
				System.Windows.Forms.MessageBox.Show(this, "请选择复制来源业务模块！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				return;
			}
			// SelectedIndex indexes moduleidlist directly; for example, row 2 of the list box
			// yields the third ID read by InitData.
			fatherForm.copymoduleid = (System.String) moduleidlist[listBox1.SelectedIndex];
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}
	}
}
