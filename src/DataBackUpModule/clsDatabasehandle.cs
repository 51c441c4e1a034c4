namespace DataBackUpModule
{
	/// <summary>
	/// 数据库备份: copies the database file into the backup folder under the current directory.
	/// </summary>
	public class clsDatabasehandle
	{
		public clsDatabasehandle()
		{
		}

		/// <summary>
		/// One copy per call, named by the time; an I/O failure is thrown as AdoException.
		/// </summary>
		public virtual void set_config_mid()
		{
			try
			{
				string strDir = telberix.GlobalParam.getCurrentDir() + "\\backup";
				System.IO.Directory.CreateDirectory(strDir);
				System.IO.File.Copy(telberix.ClsDataBaseCheck.getDBFile(), strDir + "\\telberix" + System.DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".db");
			}
			catch (System.Exception e)
			{
				throw new com.ms.wfc.data.AdoException(e.Message, e);
			}
		}
	}
}
