// Stand-in for the Irdex messaging client library, whose server can't be had. A Connection
// connects on SynStart when its settings are complete; sessions hand what is delivered to them
// to their receivers.
using System;
using System.Collections.Generic;

namespace Ninetowns.Irdex.Client
{
	public enum AcknowledgeMode { Auto, Client }
	public enum ProxyType { None, Socket4, Socket5 }

	public class Uid
	{
		public string FullUser;
		public Uid(string user) { FullUser = user; }
		public override string ToString() { return FullUser; }
	}

	public class Notification
	{
		public Uid From;
	}

	public class Receipt : Notification
	{
		public bool Type;
		public string receipt = "";
		public string Snrf = "";
		public string Svrf = "";
		public string error = "";
	}

	public class Message
	{
		public Uid From;
		public Uid To;
		public string Body = "";
	}

	public delegate void MessageListenerHandle(object sender, Message message);
	public delegate void NotificationListenerHandle(object sender, Notification notify);

	public class MessageReceiver
	{
		public event MessageListenerHandle OnMessage;
		internal void Fire(object sender, Message m) { if (OnMessage != null) OnMessage(sender, m); }
	}

	public class NotificationReceiver
	{
		public event NotificationListenerHandle OnReceipt;
		internal void Fire(object sender, Notification n) { if (OnReceipt != null) OnReceipt(sender, n); }
	}

	public class Session
	{
		public AcknowledgeMode AcknowledgeMode;
		internal readonly Connection connection;
		private readonly List<MessageReceiver> messageReceivers = new List<MessageReceiver>();
		private readonly List<NotificationReceiver> notificationReceivers = new List<NotificationReceiver>();

		internal Session(Connection connection) { this.connection = connection; }

		public MessageReceiver CreateMessageReceiver()
		{
			var r = new MessageReceiver();
			messageReceivers.Add(r);
			return r;
		}

		public NotificationReceiver CreateNotificationReceiver()
		{
			var r = new NotificationReceiver();
			notificationReceivers.Add(r);
			return r;
		}

		/// <summary>Sends a message; the connection keeps it as sent.</summary>
		public void Send(Message m)
		{
			if (!connection.isConnected())
				throw new InvalidOperationException("not connected");
			m.From = connection.UID;
			connection.Sent.Add(m);
		}

		/// <summary>What the server delivers to this session.</summary>
		public void Deliver(Notification n)
		{
			foreach (var r in notificationReceivers) r.Fire(this, n);
		}

		public void Deliver(Message m)
		{
			foreach (var r in messageReceivers) r.Fire(this, m);
		}
	}

	public class Connection
	{
		public string ServerHost;
		public int Port;
		public string ServerName;
		public Uid UID;
		public string Password;
		public int AutoReconnectionTime;
		public string KeySN;
		public ProxyType Proxytype;
		public string ProxyHost;
		public string ProxyPort;
		public string ProxyUserName;
		public string ProxyPassword;
		public readonly List<Message> Sent = new List<Message>();
		private bool connected;

		public void SynStart()
		{
			if (string.IsNullOrEmpty(ServerHost) || Port <= 0 || UID == null || string.IsNullOrEmpty(Password))
				throw new InvalidOperationException("incomplete connection settings");
			connected = true;
		}

		public bool isConnected() { return connected; }
		public void Stop() { connected = false; }
		public Session CreateSession() { return new Session(this); }
	}
}
