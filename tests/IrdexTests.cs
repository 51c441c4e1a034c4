using System.IO;
using Ninetowns.Irdex.Client;
using telberix;
using Xunit;

namespace Tests
{
	public class IrdexTests
	{
		/// <summary>
		/// This static initializer reads Env.Dir, so Env's static constructor has already run by
		/// the time the path is built.
		/// </summary>
		private static readonly string config = Path.Combine(Env.Dir, "IrdexConfig.xml");

		public IrdexTests()
		{
			Env.Init();
		}

		private static void WithConfig(string user, string password, System.Action action)
		{
			// Each Replace assumes the shipped file has port 5222 and empty userName and password
			// elements written exactly this way. Text that does not match is left as it is.
			string text = File.ReadAllText(config).Replace("<serverPort>5222</serverPort>", "<serverPort>5333</serverPort>").Replace("<userName></userName>", "<userName>" + user + "</userName>").Replace("<password></password>", "<password>" + password + "</password>");
			Env.Sql("INSERT INTO Comm_Depute_Info (IrdexNo, useFlag) VALUES ('GOV01', '1')");
			try { Env.WithFile(config, text, action); }
			finally
			{
				Env.Sql("DELETE FROM Comm_Depute_Info");
				// Closing the static connection lets the next test open it afresh.
				CommIrdex.CloseConn();
			}
		}

		[Fact]
		public void SettingsReachTheConnection()
		{
			WithConfig("ent01", "pw", () =>
			{
				CommIrdexCon.Instance().OpenConnection();
				Assert.Equal(IrdexError.CONNECTED, GlobalParam.GetIrdexConnState());
				Assert.True(CommIrdex.Conn.isConnected());
				Assert.Equal("127.0.0.1", CommIrdex.Conn.ServerHost);
				Assert.Equal(5333, CommIrdex.Conn.Port);
				Assert.Equal("ent01", CommIrdex.Conn.UID.FullUser);
				Assert.Equal("GOV01", CommIrdex.strRevID);
			});
		}

		[Fact]
		public void IncompleteSettingsGiveNoConnection()
		{
			WithConfig("", "", () =>
			{
				CommIrdexCon.Instance().OpenConnection();
				// Empty credentials leave the state at -1, and getIrdexDesc maps -1 to the
				// incomplete-settings text.
				Assert.Equal(-1, GlobalParam.GetIrdexConnState());
				Assert.False(CommIrdex.Conn.isConnected());
				Assert.Equal("交换平台参数设置不完整", IrdexError.getIrdexDesc(-1));
			});
		}

		[Fact]
		public void SessionHandsReceiptsAndMessagesToTheHandlersAndSendsTheOutbox()
		{
			WithConfig("ent01", "pw", () =>
			{
				CommIrdexCon.Instance().OpenConnection();
				// InitComm returns 0 on success, and sess.Deliver feeds packets to the handlers as
				// if they had arrived.
				var comm = new CommIrdex(null);
				Assert.Equal(0, comm.InitComm());
				var output = new StringWriter();
				var saved = System.Console.Out;
				// Console output is captured to read what the handlers print, and the finally
				// block restores it even if Deliver throws.
				System.Console.SetOut(output);
				try
				{
					comm.sess.Deliver(new Receipt { Type = true, From = new Uid("gov"), receipt = "受理", Snrf = "S1" });
					comm.sess.Deliver(new Message { From = new Uid("gov"), Body = "通知" });
				}
				finally
				{
					System.Console.SetOut(saved);
				}
				Assert.Contains("gov 的回执：\n受理", output.ToString());
				Assert.Contains("snrf=S1", output.ToString());
				Assert.Contains("gov 的消息：\n通知", output.ToString());

				// Emptying the outbox first means only I1 is sent. The last packet then goes to
				// GOV01 from Comm_Depute_Info, and the outbox row is removed.
				Env.Sql("DELETE FROM COMM_INFOSMTPPOP3");
				MailTests.Outbox("CHECK_OUT", "I1", "irdex");
				Assert.Equal(0, comm.SendData());
				Assert.Equal("GOV01", CommIrdex.Conn.Sent[CommIrdex.Conn.Sent.Count - 1].To.FullUser);
				Assert.Equal("0", Env.Value("SELECT count(*) FROM COMM_INFOSMTPPOP3"));
			});
		}

		[Fact]
		public void ProxySettingsAreSavedWhereLoadCommReadsThem()
		{
			WithConfig("ent01", "pw", () =>
			{
				using (var dlg = new FrmProxy())
				{
					// The dialog's private TextBox array is filled in order: use-proxy flag, type,
					// host, port, user and password, as the later assertions confirm.
					var fields = (System.Windows.Forms.TextBox[])Priv.Get(dlg, "fields");
					fields[0].Text = "true";
					fields[1].Text = "Socket5";
					fields[2].Text = "proxy.local";
					fields[3].Text = "1080";
					fields[4].Text = "pu";
					fields[5].Text = "pp";
					Priv.Call(dlg, "btnOk_Click", null, System.EventArgs.Empty);
				}
				// Both InitConn and InitComm hand each proxy setting to the connection.
				System.Func<string[]> proxy = () => new[] { CommIrdex.Conn.ProxyHost, CommIrdex.Conn.ProxyPort, CommIrdex.Conn.ProxyUserName, CommIrdex.Conn.ProxyPassword };
				CommIrdexCon.Instance().OpenConnection();
				Assert.Equal(new[] { "proxy.local", "1080", "pu", "pp" }, proxy());
				// Clearing the proxy fields shows that InitComm sets them again itself rather than
				// keeping what OpenConnection set.
				CommIrdex.Conn.ProxyHost = CommIrdex.Conn.ProxyPort = CommIrdex.Conn.ProxyUserName = CommIrdex.Conn.ProxyPassword = null;
				Assert.Equal(0, new CommIrdex(null).InitComm());
				Assert.Equal(new[] { "proxy.local", "1080", "pu", "pp" }, proxy());
				// loadComm reads back what the dialog saved, with "true" turned into strUseProxy
				// "1".
				var comm = new ClsCommIRdex();
				Assert.True(comm.loadComm());
				Assert.Equal("1", comm.strUseProxy);
				Assert.Equal("Socket5", comm.strProxyType);
				Assert.Equal("proxy.local", comm.strProxyIP);
				Assert.Equal("ent01", comm.strSendID);
			});
		}

		[Fact]
		public void DialogWorkerConnectsAndUnlocks()
		{
			WithConfig("ent01", "pw", () =>
			{
				using (var dlg = new DlgIrdexComm())
				{
					// ShowUntil checks every 200 ms and closes the dialog once the worker's task
					// log reports the connection. The enabled OK button shows the dialog was
					// unlocked.
					UI.ShowUntil(dlg, () => ((string)Priv.Get(dlg, "strTask")).Contains("已连接交换平台"));
					Assert.True(((System.Windows.Forms.Button)Priv.Get(dlg, "btnOk")).Enabled);
					Assert.Contains("正在连接交换平台", (string)Priv.Get(dlg, "strTask"));
				}
			});
		}
	}
}
