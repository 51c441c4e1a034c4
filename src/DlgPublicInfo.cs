/*
 * Reads every notice in Comm_PublicInfo, highest ID first, into a title list and a matching list
 * of contents. The selected notice's content appears in a read-only text box. Selecting the first
 * row at the end of the constructor fires the selection handler, so the first notice is already
 * shown when the dialog opens.
 */
using System.Windows.Forms;

namespace telberix
{
	/// <summary>
	/// 公告信息: the notices that receiving mail has kept in Comm_PublicInfo, newest first.
	/// </summary>
	public class DlgPublicInfo : Form
	{
		public static int PUBLICINFO = 1;

		private ListBox lstTitle;
		private TextBox txtContent;
		private System.Collections.ArrayList contents = new System.Collections.ArrayList();

		public DlgPublicInfo(DlgCommInfo owner, int nType)
		{
			lstTitle = new ListBox();
			lstTitle.SetBounds(10, 10, 420, 100);
			lstTitle.SelectedIndexChanged += new System.EventHandler(this.lstTitle_SelectedIndexChanged);
			txtContent = new TextBox();
			txtContent.Multiline = true;
			txtContent.ReadOnly = true;
			txtContent.ScrollBars = ScrollBars.Vertical;
			txtContent.SetBounds(10, 115, 420, 150);
			this.Controls.AddRange(new Control[] { lstTitle, txtContent });
			DlgLayout.SetUp(this, "公告信息", 440, 305, "关闭(&C)", 355, 272);

			com.ms.wfc.data.Command stmt = new com.ms.wfc.data.Command();
			stmt.setActiveConnection(ClsDataBaseCheck.getConn());
			stmt.setCommandText("SELECT RecvTime, Title, Content FROM Comm_PublicInfo ORDER BY ID DESC");
			com.ms.wfc.data.Recordset rtst = stmt.execute();
			while (!rtst.getEOF())
			{
				// Each title and its content are added in the same step, so list item i and
				// contents entry i come from the same row; the handler depends on that.
				lstTitle.Items.Add(GlobalFunc.getCorrectValue(rtst.getField(0).getString()) + "  " + GlobalFunc.getCorrectValue(rtst.getField(1).getString()));
				contents.Add(GlobalFunc.getCorrectValue(rtst.getField(2).getString()));
				rtst.moveNext();
			}
			rtst.close();
			if (lstTitle.Items.Count > 0)
				lstTitle.SelectedIndex = 0;
		}

		private void lstTitle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtContent.Text = (string)contents[lstTitle.SelectedIndex];
		}
	}
}
