/*
 * Checks the library's database setup and its checks on data and files, all against the one
 * working folder and database that Env prepares for the whole run. Each test class constructor
 * calls Env.Init so that Env's static constructor runs before any test touches the library: it
 * sets the current directory and opens the first connection. The tests share that database, so a
 * row a test inserts stays for later tests unless the test deletes it.
 */
using System.IO;
using telberix;
using Xunit;

namespace Tests
{
	public class DataTests
	{
		public DataTests()
		{
			// Env.Init is empty; calling it only makes sure Env's static constructor has run.
			Env.Init();
		}

		[Fact]
		public void FirstConnectionCreatesTheTablesAndUsesUpTheScripts()
		{
			// Fifteen tables come from the shipped scripts. T_Upd is left out because
			// PendingScriptRunsOnTheNextOpen may already have created it, depending on test order.
			Assert.Equal("15", Env.Value("SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name <> 'T_Upd'"));
			Assert.Equal("1", Env.Value("SELECT count(*) FROM Comm_ConfigTemplate WHERE AgreementID = '0'"));
			// The first connection consumed the shipped scripts, so the dbscript folder is left
			// empty.
			Assert.Empty(Directory.GetFiles(Path.Combine(Env.Dir, "dbscript")));
		}

		[Fact]
		public void PendingScriptRunsOnTheNextOpen()
		{
			// getbRun reports whether a script is waiting; it is false because the first open
			// emptied dbscript.
			Assert.False(ClsDataBaseCheck.getbRun());
			File.WriteAllText(Path.Combine(Env.Dir, "dbscript", "upd.sql"), "CREATE TABLE IF NOT EXISTS T_Upd (A TEXT);\nINSERT INTO T_Upd VALUES ('x');\n");
			Assert.True(ClsDataBaseCheck.getbRun());
			// openConn runs the waiting script, and CloseBoxes closes any message box it shows so
			// the test does not block.
			UI.CloseBoxes(ClsDataBaseCheck.openConn);
			// Running the script consumed it, so nothing is pending any more.
			Assert.False(ClsDataBaseCheck.getbRun());
			Assert.Equal("x", Env.Value("SELECT A FROM T_Upd"));
			// With no dbscript folder, the scripts of the telberix folder still count.
			string dbscript = Path.Combine(Env.Dir, "dbscript"), script = Path.Combine(Env.Dir, "telberix", "upd.sql");
			// Renaming rather than deleting dbscript lets the finally block put it back for the
			// other tests.
			Directory.Move(dbscript, dbscript + ".off");
			File.WriteAllText(script, "");
			try { Assert.True(ClsDataBaseCheck.getbRun()); }
			finally { File.Delete(script); Directory.Move(dbscript + ".off", dbscript); }
		}

		[Fact]
		public void SqlStringDoublesQuotes()
		{
			// A single quote is doubled so that the text can sit inside an SQL string literal, and
			// null gives an empty string.
			Assert.Equal("O''Brien", GlobalFunc.getSqlString("O'Brien"));
			Assert.Equal("", GlobalFunc.getSqlString(null));
		}

		[Fact]
		public void CanCloseOnlyWithoutAStartedModule()
		{
			var module = new ModuleInfoStruct { ModuleID = "module40", FrameStartup = true };
			GlobalParam.getModuleList().addElement(module);
			Assert.False(ClsFuncCheck.getCanClose());
			// Resetting the flag matters beyond this test, because the module stays in the global
			// list for the rest of the run.
			module.FrameStartup = false;
			Assert.True(ClsFuncCheck.getCanClose());
		}

		[Fact]
		public void UnsentApplicationsAreCounted()
		{
			// With these three rows, ExistsUnsentMergedApply returns 1 for both values of its
			// second argument, and getBaseDataSendFlag is true only for the registration that has
			// rows.
			Env.Sql("INSERT INTO Ciq_In_Apl (Inv_no, Reg_no, SendFlag, CollType) VALUES ('IN1', 'R-UNSENT', 0, 'plague')");
			Env.Sql("INSERT INTO Ciq_Out_Apl (Inv_no, Reg_no, SendFlag, CollType) VALUES ('OUT1', 'R-UNSENT', 1, 'container')");
			Env.Sql("INSERT INTO Ciq_Out_Apl (Inv_no, Reg_no, SendFlag, CollType) VALUES ('OUT2', 'R-UNSENT', 2, 'container')");
			Assert.Equal(1, ClsFuncCheck.ExistsUnsentMergedApply("R-UNSENT", 0));
			Assert.Equal(1, ClsFuncCheck.ExistsUnsentMergedApply("R-UNSENT", 1));
			Assert.True(ClsFuncCheck.getBaseDataSendFlag("R-UNSENT"));
			Assert.False(ClsFuncCheck.getBaseDataSendFlag("R-NONE"));
		}

		[Fact]
		public void WithoutALicenceBillsAreLimited()
		{
			// The bill is dated with the current month as yyyy-MM. Without a licence, a new bill
			// B1 is refused, while A1, already in the list, may be saved again.
			Env.Sql("INSERT INTO Comm_SendBillList (reg_no, Apl_Date, inv_no) VALUES ('R-LIMIT', ?, 'A1')", System.DateTime.Now.ToString("yyyy-MM"));
			Assert.False(ClsFuncCheck.GetIsMaySaveBill("B1", "R-LIMIT"));
			Assert.True(ClsFuncCheck.GetIsMaySaveBill("A1", "R-LIMIT"));
			Assert.False(ClsFuncCheck.GetIsMaySaveBill("R-LIMIT"));
		}

		[Fact]
		public void FileIsBeLooksInTheNamedFolder()
		{
			string sub = "fib" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
			// The subfolder is created under the startup path and under the working folder, but
			// the file only under the working folder, which is the current directory. The random
			// suffix keeps runs apart.
			Directory.CreateDirectory(Path.Combine(System.Windows.Forms.Application.StartupPath, sub));
			Directory.CreateDirectory(Path.Combine(Env.Dir, sub));
			File.WriteAllText(Path.Combine(Env.Dir, sub, "a.txt"), "");
			Assert.True(ClsFuncCheck.FileIsBe("a.txt", sub));
			Assert.False(ClsFuncCheck.FileIsBe("b.txt", sub));
			Assert.False(ClsFuncCheck.FileIsBe("a.txt", "nosuchfolder"));
			File.WriteAllText(Path.Combine(Env.Dir, "c.txt"), "");
			// An empty folder name makes FileIsBe look directly in the current folder.
			Assert.True(ClsFuncCheck.FileIsBe("c.txt", ""));
		}

		[Theory]
		[InlineData("true", "1")]
		[InlineData("True", "0")]
		public void LoadCommTakesOnlyLowerCaseTrueAsProxy(string isProxy, string expected)
		{
			// The two cases show a case-sensitive match: "true" gives strUseProxy "1", but "True"
			// gives "0".
			string file = Path.Combine(Env.Dir, "IrdexConfig.xml");
			// This row supplies strRevID, and the finally block removes it so that later tests
			// find the table empty.
			Env.Sql("INSERT INTO Comm_Depute_Info (IrdexNo, useFlag) VALUES ('REV1', '1')");
			try
			{
				Env.WithFile(file, File.ReadAllText(file).Replace("<isProxy>false</isProxy>", "<isProxy>" + isProxy + "</isProxy>"), () =>
				{
					var config = new ClsCommIRdex();
					Assert.True(config.loadComm());
					Assert.Equal(expected, config.strUseProxy);
					Assert.Equal("REV1", config.strRevID);
					Assert.Equal("127.0.0.1", config.strServerIP);
				});
			}
			finally
			{
				Env.Sql("DELETE FROM Comm_Depute_Info");
			}
		}
	}
}
