namespace telberix
{
	/// <summary>
	/// 交换平台连接: the one connection that CommIrdex shares.
	/// </summary>
	public class CommIrdexCon
	{
		private static CommIrdexCon instance = null;
		private static int nConnState = IrdexError.NOT_CONNECTED;

		public static CommIrdexCon Instance()
		{
			if (instance == null)
				instance = new CommIrdexCon();
			return instance;
		}

		public static int getConnState()
		{
			return nConnState;
		}

		/// <summary>
		/// Creates the connection, hands it to CommIrdex and starts it with the configured
		/// settings; the outcome is the state GlobalParam.GetIrdexConnState() returns.
		/// </summary>
		public virtual void OpenConnection()
		{
			CommIrdex.CloseConn();
			CommIrdex.Conn = new Ninetowns.Irdex.Client.Connection();
			try
			{
				nConnState = CommIrdex.InitConn();
				if (nConnState == IrdexError.CONNECTED && !CommIrdex.Conn.isConnected())
					nConnState = IrdexError.NOT_CONNECTED;
			}
			catch (System.Exception e)
			{
				telberix.log.LogHandler.Instance().LogException(e);
				nConnState = IrdexError.NOT_CONNECTED;
			}
		}
	}

	public class IrdexError
	{
		public const int CONNECTED = 0;
		public const int INCOMPLETE = -1;
		public const int NOT_CONNECTED = 1;

		public static string getIrdexDesc(int nState)
		{
			switch (nState)
			{
				case CONNECTED:
					return "已连接交换平台";
				case INCOMPLETE:
					return "交换平台参数设置不完整";
				case NOT_CONNECTED:
					return "无法连接交换平台";
				default:
					return "未知的连接状态：" + nState;
			}
		}
	}
}

namespace telberix.log
{
	/// <summary>
	/// 日志: appends exceptions to telberix\Error.log.
	/// </summary>
	public class LogHandler
	{
		private static LogHandler instance = null;

		public static LogHandler Instance()
		{
			if (instance == null)
				instance = new LogHandler();
			return instance;
		}

		public virtual void LogException(System.Exception ex)
		{
			lock (this)
			{
				System.IO.File.AppendAllText(telberix.GlobalParam.getCurrentDir() + "\\telberix\\Error.log", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + ex.ToString() + "\r\n");
			}
		}
	}
}
