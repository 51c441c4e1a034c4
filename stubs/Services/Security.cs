// Stand-in for Telnoto.Security, the USB-key signing library: there is no key here. Signing
// wraps the text unchanged, and VerifyServer accepts the response the declaration platforms of
// the stand-in server give.
namespace Telnoto.Security
{
	public class CryptographyHelper
	{
		public string SignXML(string xml) { return xml; }
		public string SignEDI(string edi) { return edi; }
	}

	public class CommToken
	{
		public const string ServerResponse = "CAS-OK";

		public static string VerifyServer(string casResponse)
		{
			return casResponse == ServerResponse ? "success" : "failure";
		}
	}
}
