namespace telberix
{
	/// <summary>
	/// 全局参数: the host program's module list, the settings files, the licence and the upgrade
	/// flags.
	/// </summary>
	public class GlobalParam
	{
		public static string strRegFile = getCurrentDir() + "\\telberix\\Reg.ini";
		public static string strParamFile = getCurrentDir() + "\\telberix\\Param.ini";
		public static string strLicenseFile = getCurrentDir() + "\\telberix\\License.dat";

		public static string strFeeServiceUrl = GlobalFunc.getPrivateProfilestring("Comm", "FeeServiceUrl", strParamFile);
		public static int iWebServiceTimeOut = getIntParam("Comm", "WebServiceTimeOut", 30000);

		/// <summary>
		/// The licence that getLicense() returns; loadLicense() replaces it. Never null.
		/// </summary>
		public static ClsLicense LicenseInfo = new ClsLicense();

		private static java.util.Vector moduleList = new java.util.Vector();
		private static bool bNeedUpgrade = false;
		private static bool bLicenseNeedUpgrade = false;

		public static string getCurrentDir()
		{
			return System.Environment.CurrentDirectory;
		}

		/// <summary>
		/// The modules the host program has loaded (ModuleInfoStruct); the host fills it.
		/// </summary>
		public static java.util.Vector getModuleList()
		{
			return moduleList;
		}

		public static string GetCorpPassword()
		{
			return GlobalFunc.getPrivateProfilestring("RegInfo", "PassWord_Valid", strRegFile);
		}

		public static string getPrefix()
		{
			return GlobalFunc.getPrivateProfilestring("RegInfo", "Prefix", strRegFile);
		}

		public static ClsLicense getLicense()
		{
			return LicenseInfo;
		}

		/// <summary>
		/// Loads the licence file. Its format belongs to the licence issuer and is not read here:
		/// the licence is always the empty one, so its limits stay closed.
		/// </summary>
		public static void loadLicense()
		{
			LicenseInfo = new ClsLicense();
		}

		public static int GetLimitBillCount()
		{
			int nCount;
			return int.TryParse(LicenseInfo.strLimitBillCount, out nCount) ? nCount : 0;
		}

		public static bool GetLimitRegNo()
		{
			return LicenseInfo.strLimitRegNo.Equals("1");
		}

		public static bool getNeedUpgrade()
		{
			return bNeedUpgrade;
		}

		public static void setNeedUpgrade(bool bValue)
		{
			bNeedUpgrade = bValue;
		}

		public static bool getLicenseNeedUpgrade()
		{
			return bLicenseNeedUpgrade;
		}

		public static void setLicenseNeedUpgrade(bool bValue)
		{
			bLicenseNeedUpgrade = bValue;
		}

		/// <summary>
		/// 0 once the database is open, -1 when it cannot be opened.
		/// </summary>
		public static int openCommConn()
		{
			try
			{
				return ClsDataBaseCheck.getConn() != null ? 0 : -1;
			}
			catch (com.ms.wfc.data.AdoException e)
			{
				System.Console.WriteLine(e.ToString());
				return -1;
			}
		}

		/// <summary>
		/// [Irdex] AllDeclType of Param.ini, "0" when not set.
		/// </summary>
		public static string getAllDeclType()
		{
			string strType = GlobalFunc.getPrivateProfilestring("Irdex", "AllDeclType", strParamFile);
			return strType.Equals("") ? "0" : strType;
		}

		public static bool getIsAllDecl()
		{
			return GlobalFunc.getPrivateProfilestring("Irdex", "IsAllDecl", strParamFile).Equals("1");
		}

		/// <summary>
		/// This machine's id.
		/// </summary>
		public static string getHardwareSerialNo()
		{
			return System.Environment.MachineName;
		}

		public static int GetIrdexConnState()
		{
			return CommIrdexCon.getConnState();
		}

		private static int getIntParam(string strSection, string strKey, int nDefault)
		{
			int nValue;
			return int.TryParse(GlobalFunc.getPrivateProfilestring(strSection, strKey, strParamFile), out nValue) ? nValue : nDefault;
		}
	}

	/// <summary>
	/// 许可信息. Every field is empty until a licence is loaded.
	/// </summary>
	public class ClsLicense
	{
		public string strCorpCode = "";
		public string strType = "";
		public string strSoftwareType = "";
		public string strBalance = "";
		public string strCredit = "";
		public string strServiceDate = "";
		public string strAlertSwith = "";
		public string strAlertState = "";
		public string strAlertDesc = "";
		public string strLimitBillCount = "";
		public string strLimitRegNo = "";
	}

	/// <summary>
	/// One module of the host program.
	/// </summary>
	public class ModuleInfoStruct
	{
		public string ModuleID = "";
		public string ModuleName = "";
		public string ModuleVersion = "";
		public bool FrameStartup = false;
	}
}
