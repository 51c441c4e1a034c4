/*
 * Covers several small parts: which splitter AsunderFactory picks for a bill, CommPrefix prefix
 * building and recovery, registration-number changes in DlgModiRegNo, public-information mail, and
 * the upgrade dialog's module list. The two empty classes give the factory objects of the out and
 * in bill types it tells apart. Each test class calls Env.Init in its constructor. Dialog handlers
 * are invoked through Priv, and UI.CloseBoxes collects the message-box texts they raise.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using telberix;
using telberix.checkcommon;
using Xunit;

namespace module40 { public class clsCiq_Out_Aplset { } }
namespace module41 { public class clsCiq_In_Aplset { } }

namespace Tests
{
	public class AsunderRoutingTests
	{
		public AsunderRoutingTests()
		{
			Env.Init();
		}

		/// <summary>
		/// Asks the factory for a splitter. It checks that the last entry in
		/// AsunderBill.Splitter.Taken holds this very bill under the name of the splitter's type,
		/// then returns that name.
		/// </summary>
		private static string Taken(object bill, string code)
		{
			var splitter = AsunderFactory.AsunderBill(bill, code);
			var last = AsunderBill.Splitter.Taken.Last();
			Assert.Same(bill, last.Value);
			Assert.Equal(splitter.GetType().Name, last.Key);
			return last.Key;
		}

		[Fact]
		public void BillsGoToTheSplitterOfTheirKindAndCode()
		{
			Assert.Equal("AsunderCheckOutTY", Taken(new module40.clsCiq_Out_Aplset(), "4419"));
			Assert.Equal("AsunderCheckInGZ", Taken(new module41.clsCiq_In_Aplset(), "4400"));
			// Code 9999 matches neither 4419 nor 4400, so the bill falls back to the plain
			// splitter of its direction.
			Assert.Equal("AsunderCheckOut", Taken(new module40.clsCiq_Out_Aplset(), "9999"));
			Assert.Equal("AsunderCheckIn", Taken(new module41.clsCiq_In_Aplset(), "9999"));
			int before = AsunderBill.Splitter.Taken.Count;
			// For code "0" the factory returns null and records nothing, which the unchanged count
			// shows.
			Assert.Null(AsunderFactory.AsunderBill(new module40.clsCiq_Out_Aplset(), "0"));
			Assert.Equal(before, AsunderBill.Splitter.Taken.Count);
		}
	}

	public class PrefixTests
	{
		public PrefixTests()
		{
			Env.Init();
		}

		[Fact]
		public void TrueFunctionsAcceptWhatTheOthersMade()
		{
			string prefix = CommPrefix.getPrefix("3700123456", "#ABCD#");
			// A prefix is one or more upper-case letters, digits, +, / or =, between two # signs.
			Assert.Matches("^#[A-Z0-9+/=]+#$", prefix);
			Assert.Equal(prefix, CommPrefix.getTruePrefix(prefix + "3700123456", "#ABCD#"));
			string prefix2 = CommPrefix.getPrefix2("3700000001", "inv2026001");
			Assert.Matches("^#[A-Z0-9+/=]+#$", prefix2);
			// The prefix is made from the lower-case "inv2026001", yet it is still recovered from
			// text ending in the upper-case "INV2026001".
			Assert.Equal(prefix2, CommPrefix.getTruePrefix2("3700000001", prefix2 + "INV2026001"));
			// The same text checked against another registration number gives no prefix.
			Assert.Equal("", CommPrefix.getTruePrefix2("3700000009", prefix2 + "INV2026001"));
		}

		[Fact]
		public void ShortInputsGiveEmptyResults()
		{
			// These cases vary one input at a time: a nine-character registration number, a
			// two-character key, and a nine-character number for getPrefix2. The last two are
			// texts with no matching prefix, and each must give "".
			Assert.Equal("", CommPrefix.getPrefix("123456789", "#ABCD#"));
			Assert.Equal("", CommPrefix.getPrefix("3700123456", "#A"));
			Assert.Equal("", CommPrefix.getPrefix2("370000001", "INV"));
			Assert.Equal("", CommPrefix.getTruePrefix("#AB#12345678", "#ABCD#"));
			Assert.Equal("", CommPrefix.getTruePrefix2("3700000001", "INV2026001"));
		}
	}

	public class RegNoTests
	{
		public RegNoTests()
		{
			Env.Init();
		}

		/// <summary>
		/// Types regNo into the dialog, clicks OK, and returns the message texts it showed.
		/// </summary>
		private static System.Collections.Generic.List<string> Ok(DlgModiRegNo dlg, string regNo)
		{
			((TextBox)Priv.Get(dlg, "txtRegNo")).Text = regNo;
			return UI.CloseBoxes(() => Priv.Call(dlg, "btnOk_Click", null, System.EventArgs.Empty));
		}

		[Fact]
		public void ChangedNumberIsCheckedAndTheDatabaseBackedUp()
		{
			// Autobackupe is off, yet exactly one new backup file is expected after an accepted
			// change.
			Env.Switch("TELBERIX", "Autobackupe", false);
			string backup = Path.Combine(Env.Dir, "backup");
			int before = Directory.Exists(backup) ? Directory.GetFiles(backup).Length : 0;
			using (var dlg = new DlgModiRegNo("3700000001,3700000002", "3700000001", 2))
			{
				// A five-character number fails the length check.
				Assert.Contains("注册号码长度不符！", Ok(dlg, "37000"));
				// Another number already in the list is refused as a duplicate.
				Assert.Contains("注册号码不能重复！", Ok(dlg, "3700000002"));
				// Neither refusal may create a backup file.
				Assert.Equal(0, Directory.Exists(backup) ? Directory.GetFiles(backup).Length - before : 0);
				Assert.Empty(Ok(dlg, "3700000009"));
				Assert.Equal(1, dlg.nResult);
				Assert.Equal("3700000009", dlg.strRegNo);
			}
			var files = Directory.GetFiles(backup);
			Assert.Equal(before + 1, files.Length);
			// files.Max() takes the highest file name as the newest backup, which must be the same
			// size as the database file.
			Assert.Equal(new FileInfo(ClsDataBaseCheck.getDBFile()).Length, new FileInfo(files.Max()).Length);
		}
	}

	public class NoticeAndUpgradeTests
	{
		public NoticeAndUpgradeTests()
		{
			Env.Init();
		}

		[Fact]
		public void NoticeMailIsKeptAndListed()
		{
			Mail.Settings("module10");
			Mail.Clear(Mail.Ent);
			// A PUBLICINFO mail with an empty business id.
			Mail.Deliver("PUBLICINFO", "", "系统将于周日升级", "Notice 2026-12");
			using (var dlg = MailTests.Dialog("module10"))
			{
				var comm = new CommSmtpPop3(dlg);
				comm.InitComm();
				Assert.Equal(0, comm.ReceiveData());
				Assert.True(dlg.bPublicInfo);
				// A notice is flagged on the dialog but not counted as a receipt.
				Assert.Equal("0", comm.Get_strRspCount());
				using (var info = new DlgPublicInfo(dlg, DlgPublicInfo.PUBLICINFO))
				{
					var titles = ((ListBox)Priv.Get(info, "lstTitle")).Items.Cast<string>();
					// The list entry ends with the mail's subject, and the text box shows its
					// body.
					Assert.Contains(titles, t => t.EndsWith("Notice 2026-12"));
					Assert.Equal("系统将于周日升级", ((TextBox)Priv.Get(info, "txtContent")).Text);
				}
			}
		}

		[Fact]
		public void UpgradeListsTheModulesAndFindsNothingNewer()
		{
			var modules = new java.util.Vector();
			modules.addElement(new ModuleInfoStruct { ModuleID = "module10", ModuleVersion = "2.1" });
			using (var dlg = new DlgUpgradeProc(modules, DlgUpgradeProc.TYPE_UPGRADE))
			{
				// Each list entry is the module ID and version, joined by two spaces.
				Assert.Equal(new[] { "module10  2.1" }, ((ListBox)Priv.Get(dlg, "lstModule")).Items.Cast<string>());
				Assert.Equal("当前已是最新版本，无需升级。", ((Label)Priv.Get(dlg, "lblInfo")).Text);
			}
		}
	}
}
