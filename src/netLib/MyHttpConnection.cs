namespace telberix.netLib
{
	public class MyHttpConnection
	{
		public MyHttpConnection()
		{
		}

		/// <summary>
		/// POSTs the bytes to the url; the answer's bytes, or null when the post fails.
		/// </summary>
		public virtual byte[] POST4Pack(string strUrl, byte[] data)
		{
			try
			{
				using (System.Net.WebClient client = new System.Net.WebClient())
				{
					return client.UploadData(strUrl, "POST", data);
				}
			}
			catch (System.Exception e)
			{
				System.Console.WriteLine(e.ToString());
				return null;
			}
		}
	}
}
