/*
 * Mutable holder, empty at first, that parseRetXML fills with the returned declaration number.
 */
namespace telberix
{
	public class CServerSN
	{
		public CServerSN()
		{
			ServerSN = "";
		}

		public string ServerSN;

	}//CServerSN
}
