using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;

namespace telberix
{
	/// <summary>
	/// 邮件服务器连接: what the SMTP and the POP3 client share, a line-based connection to the
	/// server, over SSL when asked. errDetail keeps the server's reply to a failed step.
	/// </summary>
	public class CommMailClient
	{
		public string errDetail = "";

		protected string strServer;
		protected int nPort;
		protected string strUser;
		protected string strPass;
		protected int nTimeOut;
		protected bool bSSL;
		protected TcpClient client = null;
		protected Stream stream = null;
		protected StreamReader reader = null;

		protected CommMailClient(string strServer, int nPort, string strUser, string strPass, int nTimeOut, bool bSSL)
		{
			this.strServer = strServer;
			this.nPort = nPort;
			this.strUser = strUser;
			this.strPass = strPass;
			this.nTimeOut = nTimeOut;
			this.bSSL = bSSL;
		}

		/// <summary>
		/// Connects (time-outs in seconds) and reads the server's greeting line.
		/// </summary>
		protected string Connect(Encoding encoding)
		{
			client = new TcpClient();
			client.ReceiveTimeout = nTimeOut * 1000;
			client.SendTimeout = nTimeOut * 1000;
			client.Connect(strServer, nPort);
			stream = client.GetStream();
			if (bSSL)
			{
				SslStream ssl = new SslStream(stream, false, delegate { return true; });
				ssl.AuthenticateAsClient(strServer);
				stream = ssl;
			}
			reader = new StreamReader(stream, encoding);
			return reader.ReadLine();
		}

		protected void Write(string strLine, Encoding encoding)
		{
			byte[] data = encoding.GetBytes(strLine + "\r\n");
			stream.Write(data, 0, data.Length);
			stream.Flush();
		}
	}
}
