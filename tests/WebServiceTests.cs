/*
 * Tests the two web-service transports: CommWebService for comm type 1 and CommJABWebService for
 * type 2, each against its platform. The constructor empties the outbox and accepts every receipt
 * waiting at both templates' receive URLs, then clears Comm_Receipt, so counts start at zero.
 * Settings saves a comm type through the settings dialog, and Transport picks the matching class.
 * The tests send outbox bills, receive receipts, and check declaration numbers, receipt rows,
 * outbox rows and strError.
 */
using telberix;
using Xunit;

namespace Tests
{
	public class WebServiceTests
	{
		public WebServiceTests()
		{
			Env.Init();
			Env.Sql("DELETE FROM COMM_INFOSMTPPOP3");
			// Receipts another test left on the two platforms are taken first.
			foreach (string type in new[] { "1", "2" })
				CommWebDeclare.Receive(null, Env.Value("SELECT WebServiceReceiveUrl FROM Comm_ConfigTemplate WHERE AgreementID = ?", type), strXml => true);
			Env.Sql("DELETE FROM Comm_Receipt");
		}

		/// <summary>Comm type 1 or 2 with the platform's first template, saved by the settings dialog.</summary>
		private static void Settings(string type, string module = "module10")
		{
			using (var dlg = new DlgSetCommParam(module))
			{
				((System.Windows.Forms.ComboBox)Priv.Get(dlg, "cobCommType")).SelectedIndex = int.Parse(type);
				((System.Windows.Forms.ComboBox)Priv.Get(dlg, type == "1" ? "cbxServiceOrgCode" : "comboxRH")).SelectedIndex = 0;
				Priv.Call(dlg, "btnOk_Click", null, System.EventArgs.Empty);
			}
		}

		private static CommInterface Transport(string type, DlgCommInfo dlg)
		{
			// "1" selects CommWebService; any other value selects the JAB class.
			return type == "1" ? (CommInterface)new CommWebService(dlg) : new CommJABWebService(dlg);
		}

		[Theory]
		[InlineData("1")]
		[InlineData("2")]
		public void SentBillsGetNumbersAndTheirReceiptsComeBackOnce(string type)
		{
			Settings(type);
			MailTests.Outbox("CHECK_OUT", "W1" + type, "<?xml version=\"1.0\"?><DECL/>");
			// One XML bill and one plain-text bill go out in the same batch.
			MailTests.Outbox("CHECK_IN", "W2" + type, "EDI");
			using (var dlg = MailTests.Dialog("module10"))
			{
				var comm = Transport(type, dlg);
				Assert.Equal(0, comm.InitComm());
				Assert.Equal(0, comm.SendData());
				// A receipt that can't be stored leaves the batch on the platform.
				Env.Sql("CREATE TEMP TRIGGER NoReceipt BEFORE INSERT ON Comm_Receipt BEGIN SELECT RAISE(ABORT, 'refused'); END");
				try { Assert.Equal(-1, comm.ReceiveData()); }
				finally { Env.Sql("DROP TRIGGER NoReceipt"); }
				// Both receipts are still on the platform after the failed receive. The next
				// receive takes 2, and the one after takes 0, so each comes back once.
				Assert.Equal(0, comm.ReceiveData());
				Assert.Equal("2", comm.Get_strRspCount());
				Assert.Equal(0, comm.ReceiveData());
				Assert.Equal("0", comm.Get_strRspCount());
			}
			string declNo = Env.Value("SELECT Decl_no FROM Ciq_Out_Apl WHERE Inv_no = ?", "W1" + type);
			Assert.StartsWith("D", declNo);
			Assert.NotNull(Env.Value("SELECT Decl_no FROM Ciq_In_Apl WHERE Inv_no = ?", "W2" + type));
			// The receipt's DECL_GET_NO is U01E followed by the invoice number, e.g. U01EW11 for
			// type 1.
			Assert.Equal("U01EW1" + type, Env.Value("SELECT DECL_GET_NO FROM Comm_Receipt WHERE DECL_NO = ?", declNo));
			Assert.Equal("2", Env.Value("SELECT count(*) FROM Comm_Receipt"));
			Assert.Equal("0", Env.Value("SELECT count(*) FROM COMM_INFOSMTPPOP3"));
			// The sent inbound bill ends with SendFlag "2".
			Assert.Equal("2", Env.Value("SELECT SendFlag FROM Ciq_In_Apl WHERE Inv_no = ?", "W2" + type));
		}

		[Theory]
		[InlineData("1")]
		[InlineData("2")]
		public void RefusedDeclarationStaysInTheOutbox(string type)
		{
			Settings(type);
			MailTests.Outbox("CHECK_OUT", "WE" + type, "");
			using (var dlg = MailTests.Dialog("module10"))
			{
				var comm = Transport(type, dlg);
				comm.InitComm();
				Assert.True(comm.SendData() < 0);
				// An empty declaration is refused with code -101, and the check after the block
				// shows its outbox row remains.
				Assert.Contains("-101", (string)Priv.Get(dlg, "strError"));
			}
			Assert.Equal("1", Env.Value("SELECT count(*) FROM COMM_INFOSMTPPOP3"));
		}

		[Theory]
		[InlineData("1")]
		[InlineData("2")]
		public void MissingUrlsStopInitComm(string type)
		{
			// Only a send URL is saved, which InitComm must reject with -1 and an error that names
			// Webservice.
			new CommParam { ModuleID = "module10", CommType = type, SendUrl = "http://127.0.0.1:8095/DeclService" }.Save();
			using (var dlg = MailTests.Dialog("module10"))
			{
				Assert.Equal(-1, Transport(type, dlg).InitComm());
				Assert.Contains("Webservice", (string)Priv.Get(dlg, "strError"));
			}
		}

		[Fact]
		public void GetCodeTakesTheTextInTheLastBrackets()
		{
			// Both classes take the text in the last brackets, so "110000" and not "局". Neither
			// needs a dialog for this.
			Assert.Equal("110000", new CommWebService(null).GetCode("北京(局)(110000)"));
			Assert.Equal("110000", new CommJABWebService(null).GetCode("北京(局)(110000)"));
		}

		[Fact]
		public void ParseMsgXmlSkipsTheSnChild()
		{
			var comm = new CommWebService(null);
			// Parsing counts one receipt and stores exactly one row.
			Assert.True(comm.parseMsgXMLFile(Mail.Receipts("P1")));
			Assert.Equal("1", comm.Get_strRspCount());
			Assert.Equal("1", Env.Value("SELECT count(*) FROM Comm_Receipt"));
		}

		[Theory]
		[InlineData("1")]
		[InlineData("2")]
		public void DialogSendsInOneRunAndReceivesInTheNext(string type)
		{
			Settings(type, "module12");
			MailTests.Outbox("CHECK_PACK", "WP" + type, "<?xml version=\"1.0\"?><PACK/>");
			// The first run sends the pack bill and reports 0 receipts. The second reports 1,
			// whose DECL_NO is the number the first run saved on Ciq_Pack_Apl.
			Assert.Contains("收到0条回执信息", MailTests.Exchange(MailTests.Dialog("module12", 1)));
			string declNo = Env.Value("SELECT Decl_no FROM Ciq_Pack_Apl WHERE Inv_no = ?", "WP" + type);
			Assert.NotNull(declNo);
			Assert.Contains("收到1条回执信息", MailTests.Exchange(MailTests.Dialog("module12", 2)));
			Assert.Equal(declNo, Env.Value("SELECT DECL_NO FROM Comm_Receipt"));
		}
	}
}
