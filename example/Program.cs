using System;
using System.IO;
using System.Windows.Forms;
using telberix;

// Does the host program's part: runs in its output folder, fills the module list, writes a sample
// enterprise account where none exists yet (never a licence), and opens the dialog named on the
// command line: comm <mode> <module> | settings <module> | regno | irdex
static class Program
{
	[STAThread]
	static int Main(string[] args)
	{
		Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
		string[,] modules = { { "module10", "出境报检", "1.0" }, { "module11", "入境报检", "1.0" }, { "module12", "包装报检", "1.0" } };
		for (int i = 0; i < modules.GetLength(0); i++)
			GlobalParam.getModuleList().addElement(new ModuleInfoStruct { ModuleID = modules[i, 0], ModuleName = modules[i, 1], ModuleVersion = modules[i, 2] });
		string regFile = Path.Combine(Environment.CurrentDirectory, "telberix", "Reg.ini");
		if (!File.Exists(regFile))
			File.WriteAllText(regFile, "[RegInfo]\r\nCorpCode=3700000001\r\nPassWord_Valid=123456\r\n");

		Form dlg;
		string what = args.Length > 0 ? args[0] : "";
		if (what == "comm" && args.Length == 3)
		{
			DlgCommInfo comm = new DlgCommInfo("数据交换", int.Parse(args[1]));
			comm.setName(args[2]);
			dlg = comm;
		}
		else if (what == "settings" && args.Length == 2)
			dlg = new DlgSetCommParam(args[1]);
		else if (what == "regno")
			dlg = new DlgModiRegNo("", "3700000001", 1);
		else if (what == "irdex")
			dlg = new DlgIrdexComm();
		else
		{
			Console.Error.WriteLine("usage: Example.exe comm <1|2|3> <module> | settings <module> | regno | irdex");
			return 2;
		}
		dlg.ShowDialog();
		return 0;
	}
}
