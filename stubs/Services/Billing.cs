// Stand-in for the fee (billing) service, the payment client, the licence server and the upgrade
// server: none is rebuilt. The licence server always refuses; the upgrade server has nothing newer. The fee service answers unpaid; only a test's own call to setPaid makes it answer
// paid. Replies keep the "code;balance;message" and "code;detail" forms the callers parse.
namespace telberix.webservice.WebReference
{
	public class RemoteDataControlService
	{
		private static bool bPaid = false;

		/// <summary>The bills whose fees were taken (module:bill).</summary>
		public static readonly System.Collections.Generic.List<string> Posted = new System.Collections.Generic.List<string>();

		public string Url;
		public int Timeout;

		/// <summary>For tests only.</summary>
		public static void setPaid(bool paid)
		{
			bPaid = paid;
		}

		public string getBillState(string corpCode, string corpPass, string billKinds)
		{
			return bPaid ? "0;100;" : "-2001;0;未缴费";
		}

		public string postBillData(string corpCode, string corpPass, string moduleId, string billId, string billNo, string receiveCode, string sendState)
		{
			return bPaid ? "0;" : "-2001;未缴费";
		}

		public string postBillDatav2(string corpCode, string corpPass, string moduleId, string billId, string billNo, string receiveCode, string sendState, string mail, string orgCode, string aplName, string regNo, string aplDate, string contractNo)
		{
			if (!bPaid)
				return "-2001;未缴费";
			lock (Posted)
				Posted.Add(moduleId + ":" + billId);
			return "0;";
		}
	}

	/// <summary>Stand-in for the licence server: it always refuses.</summary>
	public class LicenseService
	{
		public string Url;
		public int Timeout;

		public string downloadLicense(string corpCode, string corpPass)
		{
			return "-3001;License服务器拒绝下载";
		}
	}

	/// <summary>Stand-in for the upgrade server: nothing newer exists.</summary>
	public class UpgradeService
	{
		public string getNewVersion(string moduleId, string version)
		{
			return "";
		}
	}
}

namespace telberix.net
{
	public class ClsPay
	{
		private static readonly ClsPay instance = new ClsPay();
		public static ClsPay getInstance() { return instance; }
	}

	public class ClsPayReceive
	{
		private static readonly ClsPayReceive instance = new ClsPayReceive();
		public static ClsPayReceive getInstance() { return instance; }
		public void Pay() { }
		public void NotifyTask() { }
	}
}
