/*
 * Tests for CommSmtpPackPop3, which mails bills and posts wood-packaging XML to a platform whose
 * received posts are kept in Platform.Accepted as path and body pairs. The constructor empties the
 * outbox table, points org 370000 at the office mailbox, clears both mailboxes, saves module10
 * mail settings and clears the accepted posts, so each test starts empty. Run turns the TELBERIX
 * Approved switch on for a single transport call and always turns it back off. The tests then
 * check the return code, the dialog's strError, the mailboxes, the posts and the remaining table
 * rows.
 */
using System.IO;
using System.Linq;
using StandInServer;
using telberix;
using Xunit;

namespace Tests
{
	public class PackTests
	{
		public PackTests()
		{
			Env.Init();
			Env.Sql("DELETE FROM COMM_INFOSMTPPOP3");
			Env.Sql("INSERT OR REPLACE INTO CiqS_T_Org_Info (Org_Code, Org_Name, Decl_Mail) VALUES ('370000', 'CIQ', ?)", Mail.Office);
			Mail.Clear(Mail.Office);
			Mail.Clear(Mail.Ent);
			Mail.Settings("module10");
			// The reset locks the same list object other code locks, so it cannot interleave with
			// a post being recorded.
			lock (Platform.Accepted) Platform.Accepted.Clear();
		}

		/// <summary>
		/// Builds a module10 dialog and transport and fails the test unless InitComm returns 0. It
		/// then runs the step and hands back its result with the dialog's private strError.
		/// </summary>
		private static int Run(System.Func<CommSmtpPackPop3, int> step, out string error)
		{
			Env.Switch("TELBERIX", "Approved", true);
			try
			{
				using (var dlg = MailTests.Dialog("module10"))
				{
					var comm = new CommSmtpPackPop3(dlg);
					Assert.Equal(0, comm.InitComm());
					int ret = step(comm);
					// Read inside the using block, while the dialog is still alive.
					error = (string)Priv.Get(dlg, "strError");
					return ret;
				}
			}
			finally
			{
				// In finally, so a failed assertion does not leave the switch on for later tests.
				Env.Switch("TELBERIX", "Approved", false);
			}
		}

		[Fact]
		public void WoodPackagedBillGoesByMailAndToThePlatform()
		{
			MailTests.Outbox("CHECK_OUT", "K1", "decl", "<wood><x>1</x></wood>");
			// Marks the goods of single number SNK1 as wood-packed.
			Env.Sql("INSERT INTO Ciq_Out_Apl_Goods (Single_no, IsWoodPack) VALUES ('SNK1', '1')");
			string error;
			Assert.Equal(0, Run(c => c.SendData(), out error));
			Assert.Single(Mail.Box(Mail.Office));
			// Exactly one post, to /pack/send, and its body carries the XML from the outbox row.
			Assert.Equal(new[] { "/pack/send" }, Platform.Accepted.Select(a => a.Key));
			Assert.Contains("<x>1</x>", Platform.Accepted[0].Value);
			// A fully sent bill leaves no outbox row behind.
			Assert.Equal("0", Env.Value("SELECT count(*) FROM COMM_INFOSMTPPOP3"));
		}

		[Fact]
		public void RefusedPostKeepsTheWoodPackXml()
		{
			MailTests.Outbox("CHECK_IN", "K2", "decl", "not xml");
			string error;
			Assert.True(Run(c => c.SendData(), out error) < 0);
			Assert.Contains("报文格式错误", error);
			// After the refused post the row is still there and WoodPackXml still holds the
			// rejected text.
			Assert.Equal("not xml", Env.Value("SELECT WoodPackXml FROM COMM_INFOSMTPPOP3 WHERE BUSINESSID = 'K2'"));
		}

		[Fact]
		public void ReceiptWithADeclarationNumberPostsTheFillUp()
		{
			Env.Sql("INSERT INTO Ciq_In_Apl (Inv_no, Single_no, Reg_no, Apl_name, Check_org_code) VALUES ('K3', 'SNK3', 'R300000003', '收货人', '370000')");
			Env.Sql("INSERT INTO Ciq_In_Apl_Goods (Single_no, IsWoodPack) VALUES ('SNK3', '1')");
			Mail.Deliver("CHECK_IN", "K3", Mail.Receipts("DK3"));
			string error;
			Assert.Equal(0, Run(c => c.ReceiveData(), out error));
			var post = Platform.Accepted.Single();
			Assert.Equal("/pack/fillup", post.Key);
			// The expected number joins Reg_no R300000003, the letter I, #AB# and Inv_no K3.
			Assert.Contains("<decl_get_no>R300000003I#AB#K3</decl_get_no>", post.Value);
			// decl_no comes from the delivered receipt (DK3) and org_code from Check_org_code.
			Assert.Contains("<decl_no>DK3</decl_no><org_code>370000</org_code>", post.Value);
			Assert.Contains("<ent_name>收货人</ent_name>", post.Value);
		}

		[Fact]
		public void EmptyUrlIsRefusedBeforePosting()
		{
			// PackUrl.ini exists with an empty SendUrl only while the action runs.
			Env.WithFile(Path.Combine(Env.Dir, "module10", "PackUrl.ini"), "[PackUrl]\r\nSendUrl=\r\n", () =>
			{
				using (var dlg = MailTests.Dialog("module10"))
				{
					var post = new CommSmtpPackPop3.CommPackPost(null, dlg);
					// CommPackPost is built directly, with null as its first argument. It must
					// refuse with -1 and error 10011, and the check on Accepted shows it posts
					// nothing.
					Assert.Equal(-1, post.SendData("<wood/>", "CHECK_OUT"));
					Assert.Contains("10011", (string)Priv.Get(dlg, "strError"));
				}
			});
			Assert.Empty(Platform.Accepted);
		}
	}
}
