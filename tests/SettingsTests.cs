/*
 * Drives DlgSetCommParam and DlgCopyCommParam through their private controls and handlers, then
 * checks what CommParam.Load reads back for each module. The constructor empties Comm_Param, so
 * every test starts with no saved settings. Ctl fetches a private control by field name, and Ok
 * invokes btnOk_Click as a click would. Most tests fill in a page and save it. They then open a
 * fresh dialog for the same module to prove the values come back from storage and not from the
 * first form.
 */
using System.Windows.Forms;
using telberix;
using Xunit;

namespace Tests
{
	public class SettingsTests
	{
		public SettingsTests()
		{
			Env.Init();
			Env.Sql("DELETE FROM Comm_Param");
		}

		private static T Ctl<T>(Form f, string name) where T : Control
		{
			return (T)Priv.Get(f, name);
		}

		private static void Ok(Form f)
		{
			Priv.Call(f, "btnOk_Click", null, System.EventArgs.Empty);
		}

		[Fact]
		public void MailSettingsSaveAndReopen()
		{
			using (var dlg = new DlgSetCommParam("module10"))
			{
				// Comm type 0 is the mail page, and its first template fills the SMTP host and
				// POP3 port checked below.
				Ctl<ComboBox>(dlg, "cobCommType").SelectedIndex = 0;
				Ctl<ComboBox>(dlg, "comboBoxConfigTemp").SelectedIndex = 0;
				Assert.Equal("127.0.0.1", Ctl<TextBox>(dlg, "txtSmtp").Text);
				Assert.Equal("2110", Ctl<TextBox>(dlg, "txtPop3Port").Text);
				Ctl<TextBox>(dlg, "txtMailboxAddr").Text = Mail.Ent;
				Ctl<TextBox>(dlg, "txtMailboxUser").Text = Mail.Ent;
				Ctl<TextBox>(dlg, "txtMailboxPass").Text = "entpass";
				// This box is stored as IsApop; the check at the end expects "1".
				Ctl<CheckBox>(dlg, "cbPop3Encry").Checked = true;
				Ok(dlg);
				Assert.Equal(DialogResult.OK, dlg.DialogResult);
			}
			using (var dlg = new DlgSetCommParam("module10"))
			{
				Assert.Equal(0, Ctl<ComboBox>(dlg, "cobCommType").SelectedIndex);
				// The reopened form shows the chosen template by its name.
				Assert.Equal("本机邮件服务器", Ctl<ComboBox>(dlg, "comboBoxConfigTemp").Text);
				Assert.Equal("entpass", Ctl<TextBox>(dlg, "txtMailboxPass").Text);
				Assert.True(Ctl<CheckBox>(dlg, "cbPop3Encry").Checked);
			}
			// Read straight from storage, apart from any dialog.
			Assert.Equal("1", CommParam.Load("module10").IsApop);
		}

		/// <summary>
		/// Type 1 uses the cbxServiceOrgCode platform list and the txtItownsSend box, and type 2
		/// uses comboxRH and txtRHSend. Picking the first platform fills the send box with the URL
		/// given in the case.
		/// </summary>
		[Theory]
		[InlineData(1, "cbxServiceOrgCode", "txtItownsSend", "http://127.0.0.1:8095/DeclService")]
		[InlineData(2, "comboxRH", "txtRHSend", "http://127.0.0.1:8095/JABDeclService")]
		public void WebServiceSettingsSaveAndReopen(int type, string platform, string sendUrl, string url)
		{
			using (var dlg = new DlgSetCommParam("module11"))
			{
				Ctl<ComboBox>(dlg, "cobCommType").SelectedIndex = type;
				Ctl<ComboBox>(dlg, platform).SelectedIndex = 0;
				Ctl<CheckBox>(dlg, "checkBoxSign").Checked = true;
				Ok(dlg);
			}
			using (var dlg = new DlgSetCommParam("module11"))
			{
				Assert.Equal(type, Ctl<ComboBox>(dlg, "cobCommType").SelectedIndex);
				Assert.Equal(0, Ctl<ComboBox>(dlg, platform).SelectedIndex);
				Assert.Equal(url, Ctl<TextBox>(dlg, sendUrl).Text);
				Assert.True(Ctl<CheckBox>(dlg, "checkBoxSign").Checked);
			}
			// CommType is stored as the index's string, e.g. type 2 becomes "2".
			Assert.Equal(type.ToString(), CommParam.Load("module11").CommType);
		}

		[Fact]
		public void IncompleteMailPageIsRefusedAndNothingSaved()
		{
			using (var dlg = new DlgSetCommParam("module12"))
			{
				Ctl<ComboBox>(dlg, "cobCommType").SelectedIndex = 0;
				// CloseBoxes runs the action and collects the texts of the message boxes it
				// closes.
				var boxes = UI.CloseBoxes(() => Ok(dlg));
				Assert.Contains("SMTP/POP3设置信息填写不完整，请重新填写！", boxes);
			}
			// A refused page writes nothing, so Load finds no row for module12.
			Assert.Null(CommParam.Load("module12"));
		}

		[Fact]
		public void CopyFromAnotherModuleThenSave()
		{
			// Adding module11 to the global module list lets the copy dialog offer it as a source.
			GlobalParam.getModuleList().addElement(new ModuleInfoStruct { ModuleID = "module11", ModuleName = "入境报检" });
			Mail.Settings("module11");
			using (var dlg = new DlgSetCommParam("module10"))
			{
				using (var copy = new DlgCopyCommParam("module10", dlg))
				{
					var list = Ctl<ListBox>(copy, "listBox1");
					// Only the entry for module11 appears, under its module name.
					Assert.Equal(new object[] { "入境报检" }, new System.Collections.ArrayList(list.Items).ToArray());
					// OK with nothing selected only prompts, and the parent's copymoduleid stays
					// empty.
					Assert.Contains("请选择复制来源业务模块！", UI.CloseBoxes(() => Priv.Call(copy, "btnOK_Click", null, System.EventArgs.Empty)));
					Assert.Equal("", dlg.copymoduleid);
					list.SelectedIndex = 0;
					Priv.Call(copy, "btnOK_Click", null, System.EventArgs.Empty);
				}
				Assert.Equal("module11", dlg.copymoduleid);
				// initData loads the chosen module's settings into the module10 form.
				Priv.Call(dlg, "initData", dlg.copymoduleid);
				Assert.Equal(Mail.Ent, Ctl<TextBox>(dlg, "txtMailboxAddr").Text);
				Ctl<ComboBox>(dlg, "comboBoxConfigTemp").SelectedIndex = 0;
				// Template and password are set again on the copied form before saving.
				Ctl<TextBox>(dlg, "txtMailboxPass").Text = "entpass";
				Ok(dlg);
			}
			Assert.Equal(Mail.Ent, CommParam.Load("module10").MailUser);
			// Saving under module10 leaves module11's own settings in place.
			Assert.Equal(Mail.Ent, CommParam.Load("module11").MailUser);
		}

		[Fact]
		public void MailTestSignsOnWithTheEnteredSettings()
		{
			using (var dlg = new DlgSetCommParam("module10"))
			{
				// The test button reads these text boxes directly; nothing is saved first.
				Ctl<TextBox>(dlg, "txtPop3").Text = "127.0.0.1";
				Ctl<TextBox>(dlg, "txtPop3Port").Text = "2110";
				Ctl<TextBox>(dlg, "txtMailboxUser").Text = Mail.Ent;
				Ctl<TextBox>(dlg, "txtMailboxPass").Text = "entpass";
				Assert.Contains("邮箱服务器连接测试成功！", UI.CloseBoxes(() => Priv.Call(dlg, "btnSmtpTest_Click", null, System.EventArgs.Empty)));
				Ctl<TextBox>(dlg, "txtMailboxPass").Text = "wrong";
				// With a wrong password the boxes' texts include the server's authentication
				// failure.
				Assert.Contains("Authentication failed", string.Join("|", UI.CloseBoxes(() => Priv.Call(dlg, "btnSmtpTest_Click", null, System.EventArgs.Empty))));
			}
		}
	}
}
