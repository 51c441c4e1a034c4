/*
 * Tests the mail exchange against the local SMTP/POP3 platform described by Mail, with settings
 * saved separately for each module. The constructor clears the outbox and receipt tables and maps
 * office code 370000 to the office mailbox. It also empties both mailboxes, so each test starts
 * from the same state. Outbox writes an application row and a matching outbox row. A test then
 * builds a DlgCommInfo, wraps it in a CommSmtpPop3 and calls InitComm before SendData or
 * ReceiveData. It checks the mailboxes, the tables and the dialog's private strError and strTask
 * logs.
 */
using System.Linq;
using telberix;
using Xunit;

namespace Tests
{
	public class MailTests
	{
		public MailTests()
		{
			Env.Init();
			Env.Sql("DELETE FROM COMM_INFOSMTPPOP3");
			Env.Sql("DELETE FROM Comm_Receipt");
			// INSERT OR REPLACE keeps a single row for 370000 across tests. Outbox rows carry
			// Check_org_code 370000, which is how sending finds the office mailbox.
			Env.Sql("INSERT OR REPLACE INTO CiqS_T_Org_Info (Org_Code, Org_Name, Decl_Mail) VALUES ('370000', 'CIQ', ?)", Mail.Office);
			Mail.Clear(Mail.Office);
			Mail.Clear(Mail.Ent);
		}

		public static void Outbox(string kind, string invNo, string content, string woodPackXml = "")
		{
			string table = CommBill.getApplyTable(kind);
			Env.Sql("INSERT INTO " + table + " (Inv_no, Single_no, Reg_no, Apl_name, Check_org_code, SendFlag) VALUES (?, ?, 'R100000001', '企业', '370000', 0)", invNo, "SN" + invNo);
			// This UPDATE has no WHERE clause, so it copies Reg_no into decl_reg_no on every row
			// of Ciq_Pack_Apl.
			if (kind == "CHECK_PACK")
				Env.Sql("UPDATE Ciq_Pack_Apl SET decl_reg_no = Reg_no");
			// The kind becomes X_APRF and the invoice number X_SNRF, which the send test reads
			// back from the mail headers.
			Env.Sql("INSERT INTO COMM_INFOSMTPPOP3 (BUSINESSID, BusinessDocKind, X_APRF, X_SNRF, X_SenderUID, SendContent, WoodPackXml) VALUES (?, ?, ?, ?, 'U01', ?, ?)", invNo, kind, kind, invNo, content, woodPackXml);
		}

		public static DlgCommInfo Dialog(string module, int mode = 3)
		{
			var dlg = new DlgCommInfo("数据交换", mode);
			// setName chooses the module whose saved settings InitComm loads.
			dlg.setName(module);
			return dlg;
		}

		[Fact]
		public void SendingPutsEachOutboxRowInTheOfficeMailbox()
		{
			Mail.Settings("module10");
			Outbox("CHECK_OUT", "S1", "<?xml version=\"1.0\"?><DECL>出境一</DECL>");
			Outbox("CHECK_OUT", "S2", "EDI 出境二");
			using (var dlg = Dialog("module10"))
			{
				var comm = new CommSmtpPop3(dlg);
				Assert.Equal(0, comm.InitComm());
				Assert.Equal(0, comm.SendData());
			}
			var mails = Mail.Box(Mail.Office);
			Assert.Equal(2, mails.Count);
			var header = new CommEDIHeader();
			// Bodies are Base64-decoded and sorted, so the order in which the mails arrived does
			// not matter.
			var bodies = mails.Select(m => new CommBASE64Decoder().decode(header.getBody(m))).OrderBy(b => b).ToList();
			Assert.Equal(new[] { "<?xml version=\"1.0\"?><DECL>出境一</DECL>", "EDI 出境二" }, bodies);
			Assert.All(mails, m => Assert.Equal("CHECK_OUT", header.getHeader(m, "X-APRF")));
			Assert.Equal(new[] { "S1", "S2" }, mails.Select(m => header.getHeader(m, "X-SNRF")).OrderBy(s => s));
			Assert.All(mails, m => Assert.Equal("U01", header.getHeader(m, "X-SenderUID")));
			Assert.All(mails, m => Assert.Equal(Mail.Office, header.getHeader(m, "X-Receiver")));
			// After a successful send, the outbox row is gone, the application's SendFlag is 2 and
			// the bill list records the registration.
			Assert.Equal("0", Env.Value("SELECT count(*) FROM COMM_INFOSMTPPOP3"));
			Assert.Equal("2", Env.Value("SELECT SendFlag FROM Ciq_Out_Apl WHERE Inv_no = 'S1'"));
			Assert.Equal("R100000001", Env.Value("SELECT reg_no FROM Comm_SendBillList WHERE inv_no = 'S2'"));
		}

		[Fact]
		public void UnknownOfficeMailKeepsTheRowAndShowsTheError()
		{
			Mail.Settings("module10");
			Outbox("CHECK_IN", "S9", "x");
			// An office code with no mail address makes SendData return a negative value with the
			// code in strError, and the outbox row stays.
			Env.Sql("UPDATE Ciq_In_Apl SET Check_org_code = '999999' WHERE Inv_no = 'S9'");
			using (var dlg = Dialog("module10"))
			{
				var comm = new CommSmtpPop3(dlg);
				comm.InitComm();
				Assert.True(comm.SendData() < 0);
				Assert.Contains("999999", (string)Priv.Get(dlg, "strError"));
			}
			Assert.Equal("1", Env.Value("SELECT count(*) FROM COMM_INFOSMTPPOP3"));
		}

		[Fact]
		public void ReceivingStoresEachReceiptAndEmptiesTheMailbox()
		{
			Mail.Settings("module10");
			// Two receipt mails, each holding one DECL_NO, give a count of "2" and two
			// Comm_Receipt rows. Reading them also empties the enterprise mailbox.
			Mail.Deliver("CHECK_OUT", "S1", Mail.Receipts("D1"));
			Mail.Deliver("CHECK_OUT", "S2", Mail.Receipts("D2"));
			using (var dlg = Dialog("module10"))
			{
				var comm = new CommSmtpPop3(dlg);
				Assert.Equal(0, comm.InitComm());
				Assert.Equal(0, comm.ReceiveData());
				Assert.Equal("2", comm.Get_strRspCount());
			}
			// group_concat runs over an ordered subquery, so the result is "D1,D2" whatever order
			// the rows were inserted in.
			Assert.Equal("D1,D2", Env.Value("SELECT group_concat(DECL_NO) FROM (SELECT DECL_NO FROM Comm_Receipt ORDER BY DECL_NO)"));
			Assert.Equal("GD1", Env.Value("SELECT DECL_GET_NO FROM Comm_Receipt WHERE DECL_NO = 'D1'"));
			Assert.Empty(Mail.Box(Mail.Ent));
		}

		[Fact]
		public void WrongPasswordShowsTheSignOnErrorAndChangesNothing()
		{
			// With the wrong saved password, ReceiveData returns -2, the mail stays on the server
			// and no receipt is stored.
			var p = Mail.Settings("module10");
			p.MailPass = "wrong";
			p.Save();
			Mail.Deliver("CHECK_OUT", "S1", Mail.Receipts("D1"));
			using (var dlg = Dialog("module10"))
			{
				var comm = new CommSmtpPop3(dlg);
				comm.InitComm();
				Assert.Equal(-2, comm.ReceiveData());
				Assert.Contains("Authentication failed", (string)Priv.Get(dlg, "strError"));
			}
			Assert.Single(Mail.Box(Mail.Ent));
			Assert.Equal("0", Env.Value("SELECT count(*) FROM Comm_Receipt"));
		}

		[Fact]
		public void ApopSignOn()
		{
			// MailSignOn returns 0 with the right password and -2 with a wrong one, and
			// MailSignOff is then called on the client that failed.
			Assert.Equal(0, new CommPop3("127.0.0.1", 2110, Mail.Ent, "entpass", 10, true, false, "0").MailSignOn());
			var bad = new CommPop3("127.0.0.1", 2110, Mail.Ent, "wrong", 10, true, false, "0");
			Assert.Equal(-2, bad.MailSignOn());
			bad.MailSignOff();
		}

		[Fact]
		public void MissingSettingsStopInitComm()
		{
			using (var dlg = Dialog("module99"))
			{
				// module99 has no saved settings, so InitComm returns -1 and strError names
				// SMTP/POP3.
				Assert.Equal(-1, new CommSmtpPop3(dlg).InitComm());
				Assert.Contains("SMTP/POP3", (string)Priv.Get(dlg, "strError"));
			}
		}

		[Fact]
		public void FactoryPicksTheTransportOfTheSavedCommType()
		{
			using (var dlg = Dialog("modFactory"))
			{
				// Create reads the saved CommType on each call. No settings give CommSmtpPop3, "1"
				// gives CommWebService and "2" gives CommJABWebService.
				Assert.IsType<CommSmtpPop3>(CommFactory.Create(dlg));
				Mail.Settings("modFactory", "1");
				Assert.IsType<CommWebService>(CommFactory.Create(dlg));
				Mail.Settings("modFactory", "2");
				Assert.IsType<CommJABWebService>(CommFactory.Create(dlg));
			}
		}

		[Fact]
		public void UnpaidFeeServiceStopsSendingForBilledLicences()
		{
			Mail.Settings("module10");
			Outbox("CHECK_OUT", "F1", "x");
			// Setting strSoftwareType to "1" makes SendData return -2001 while the fee service
			// reports unpaid. The finally block reloads the licence so other tests are unaffected.
			GlobalParam.getLicense().strSoftwareType = "1";
			try
			{
				using (var dlg = Dialog("module10"))
				{
					var comm = new CommSmtpPop3(dlg);
					comm.InitComm();
					Assert.Equal(-2001, comm.SendData());
					Assert.Contains("未缴费", (string)Priv.Get(dlg, "strError"));
				}
			}
			finally
			{
				GlobalParam.loadLicense();
			}
			Assert.Equal("1", Env.Value("SELECT count(*) FROM COMM_INFOSMTPPOP3"));
			Assert.Empty(Mail.Box(Mail.Office));
		}

		[Fact]
		public void PaidFeeServiceLetsBilledBillsGoAndTakesTheirFees()
		{
			Mail.Settings("module10");
			Outbox("CHECK_OUT", "F2", "x");
			Env.Sql("DELETE FROM Ciqs_TMP_Fee");
			GlobalParam.getLicense().strSoftwareType = "1";
			// With the fee service set to paid, the bill is sent and posted as "module10:F2", and
			// Ciqs_TMP_Fee is empty afterwards. The finally block resets the flag.
			telberix.webservice.WebReference.RemoteDataControlService.setPaid(true);
			try
			{
				using (var dlg = Dialog("module10"))
				{
					var comm = new CommSmtpPop3(dlg);
					comm.InitComm();
					Assert.Equal(0, comm.SendData());
				}
			}
			finally
			{
				telberix.webservice.WebReference.RemoteDataControlService.setPaid(false);
				GlobalParam.loadLicense();
			}
			Assert.Single(Mail.Box(Mail.Office));
			Assert.Contains("module10:F2", telberix.webservice.WebReference.RemoteDataControlService.Posted);
			Assert.Equal("0", Env.Value("SELECT count(*) FROM Ciqs_TMP_Fee"));
		}

		[Fact]
		public void DialogRunsAFullExchangeOnItsWorkerThread()
		{
			Mail.Settings("module11");
			Outbox("CHECK_IN", "X1", "入境");
			Mail.Deliver("CHECK_IN", "X0", Mail.Receipts("DX0"));
			var dlg = Dialog("module11");
			var offThread = new System.Collections.Generic.List<bool>();
			((System.Windows.Forms.TextBox)Priv.Get(dlg, "txtInfo")).TextChanged += delegate { offThread.Add(dlg.InvokeRequired); };
			string log = Exchange(dlg);
			Assert.Contains("收到1条回执信息", log);
			Assert.NotEmpty(offThread);
			Assert.DoesNotContain(true, offThread);
			Assert.Single(Mail.Box(Mail.Office));
			Assert.Empty(Mail.Box(Mail.Ent));
			Assert.Equal("DX0", Env.Value("SELECT DECL_NO FROM Comm_Receipt"));
		}

		/// <summary>Shows the dialog until its worker has finished; what it logged.</summary>
		public static string Exchange(DlgCommInfo dlg)
		{
			using (dlg)
			{
				// The dialog is done once the task log shows the receipt count and no Java thread
				// named DlgCommInfo$InnerThread is left. The method returns the task log followed
				// by the error log.
				UI.ShowUntil(dlg, () => ((string)Priv.Get(dlg, "strTask")).Contains("条回执信息") && !Running("DlgCommInfo$InnerThread"));
				return (string)Priv.Get(dlg, "strTask") + (string)Priv.Get(dlg, "strError");
			}
		}

		public static bool Running(string name)
		{
			var threads = new java.lang.Thread[java.lang.Thread.activeCount()];
			// enumerate fills the array and returns how many threads it copied, and Take keeps
			// only those. Threads started after activeCount may be missed.
			return threads.Take(java.lang.Thread.enumerate(threads)).Any(t => t.getName() == name);
		}
	}
}
