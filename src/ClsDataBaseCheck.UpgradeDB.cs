/*
 * Runs every .sql script in strDirName through ExeSQLFile in sorted name order, deleting each
 * afterward, with a wait dialog and warning box shown only when scripts exist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace telberix
{
	#region ClsDataBaseCheck

	public partial class ClsDataBaseCheck
	{
		private static void UpgradeDB()
		{
			if (strDirName == null || !Directory.Exists(strDirName))
				return;

			List<string> sqlFiles = new List<string>();
			foreach (string entry in Directory.GetFileSystemEntries(strDirName))
			{
				string name = Path.GetFileName(entry).ToLower();
				if (name.EndsWith(".sql"))
					sqlFiles.Add(name);
			}
			// The default string sort is not numeric, so "10.sql" runs before "2.sql" unless names
			// are zero-padded.
			sqlFiles.Sort();

			DlgWait dlgWait = new DlgWait();
			int count = sqlFiles.Count;
			if (count > 0)
			{
				dlgWait.Show();
				MessageBox.Show((IWin32Window)null, "iDecl电子申报系统将要更新数据库，在更新期间可能会引起iDecl长时间没有响应，\r\n 请不要关闭计算机，稍等几分钟即可完成更新工作！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			foreach (string name in sqlFiles)
			{
				string path = strDirName + "\\" + name;
				ExeSQLFile(path);
				// Delete failures are swallowed, so an undeleted script runs again on the next
				// call.
				try
				{
					File.Delete(path);
				}
				catch (IOException)
				{
				}
				catch (UnauthorizedAccessException)
				{
				}
			}
			if (count > 0)
				dlgWait.Close();
		}
	}
	#endregion

}
