using System.Drawing;
using System.Windows.Forms;

namespace telberix
{
	/// <summary>
	/// The frame the plain dialogs share.
	/// </summary>
	public class DlgLayout
	{
		/// <summary>
		/// Makes the form a fixed dialog of that size and title, with a button at (x, y) that
		/// cancels and closes it; the button.
		/// </summary>
		public static Button SetUp(Form dlg, string strTitle, int nWidth, int nHeight, string strCancel, int x, int y)
		{
			Button btnCancel = new Button();
			btnCancel.SetBounds(x, y, 75, 23);
			btnCancel.Text = strCancel;
			btnCancel.DialogResult = DialogResult.Cancel;
			dlg.Controls.Add(btnCancel);
			dlg.CancelButton = btnCancel;
			dlg.ClientSize = new Size(nWidth, nHeight);
			dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
			dlg.MaximizeBox = false;
			dlg.MinimizeBox = false;
			dlg.StartPosition = FormStartPosition.CenterParent;
			dlg.Text = strTitle;
			return btnCancel;
		}
	}
}
