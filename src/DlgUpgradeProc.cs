/*
 * Fills a list with the given modules, asking the upgrade service once per module whether a newer
 * version exists. A label then gives the count of modules that have one. All the service calls run
 * in the constructor, before the dialog is shown.
 */
using System.Windows.Forms;

namespace telberix
{
	/// <summary>
	/// 在线升级: lists the modules and versions it is given and asks the upgrade server whether
	/// anything newer exists.
	/// </summary>
	public class DlgUpgradeProc : Form
	{
		public static int TYPE_UPGRADE = 1;

		private ListBox lstModule;
		private Label lblInfo;

		public DlgUpgradeProc(java.util.Vector vecModule, int nType)
		{
			lstModule = new ListBox();
			lstModule.SetBounds(10, 10, 300, 120);
			lblInfo = new Label();
			lblInfo.SetBounds(10, 140, 300, 20);
			this.Controls.AddRange(new Control[] { lstModule, lblInfo });
			DlgLayout.SetUp(this, "在线升级", 320, 200, "关闭(&C)", 235, 165);

			telberix.webservice.WebReference.UpgradeService service = new telberix.webservice.WebReference.UpgradeService();
			int nNewer = 0;
			for (int i = 0; i < vecModule.size(); i++)
			{
				ModuleInfoStruct module = (ModuleInfoStruct)vecModule.elementAt(i);
				string strNewVersion = service.getNewVersion(module.ModuleID, module.ModuleVersion);
				// An empty answer means there is nothing newer; otherwise the entry reads, for
				// example, "module10  1.0  ->  1.1".
				lstModule.Items.Add(module.ModuleID + "  " + module.ModuleVersion + (strNewVersion.Equals("") ? "" : "  ->  " + strNewVersion));
				if (!strNewVersion.Equals(""))
					nNewer++;
			}
			lblInfo.Text = nNewer == 0 ? "当前已是最新版本，无需升级。" : "有" + nNewer + "个模块可以升级。";
		}
	}
}
