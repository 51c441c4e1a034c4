/*
 * Builds a small notice box that is filled by one label with a centred wait message. It has no
 * control box and no taskbar entry, so it cannot be closed from its title bar.
 */
using System.Drawing;
using System.Windows.Forms;

namespace telberix
{
	/// <summary>
	/// 请稍候: shown while the database is being updated.
	/// </summary>
	public class DlgWait : Form
	{
		private Label lblInfo;

		public DlgWait()
		{
			lblInfo = new Label();
			lblInfo.Dock = DockStyle.Fill;
			lblInfo.TextAlign = ContentAlignment.MiddleCenter;
			lblInfo.Text = "正在更新数据库，请稍候...";
			this.Controls.Add(lblInfo);
			this.ClientSize = new Size(300, 80);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "提示";
		}
	}
}
