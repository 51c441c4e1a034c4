/*
 * Holds the header fields and XML body of one message as public strings, with no logic of its own.
 * The constructor gives every field a non-null value. Most fields start empty, while _UserAgent,
 * _ProtocolVersion, _ContentType and _ContentEncoding get fixed defaults, so callers only need to
 * set what differs. ToString goes through ObjectImpl.jloToString rather than reading any field.
 */
using System;
namespace telberix
{
	using AssemblyInfo = com.ms.wfc.app.AssemblyInfo;
	public class PDexMessage
	{
		public System.String _Aprf;
		public System.String _SubAprf;
		public System.String _UserAgent;
		public System.String _Subject;
		public System.String _Sender;
		public System.String _Password;
		public System.String _BusinessDate;
		public System.String _Snrf;
		public System.String _Snrfr;
		public System.String _Svrf;
		public System.String _ProtocolVersion;
		public System.String _MessageType;
		public System.String _MessageVersion;
		public System.String _ContentType;
		public System.String _ContentEncoding;
		public System.String _EncryptedType;
		public System.String _Encrypted;
		public System.String _Token;
		public System.String _Cert;
		public System.String _SN;
		public System.String _DN;
		public System.String _XmlContent;
		public PDexMessage()
		{
			_Aprf = "";
			_SubAprf = "";
			_UserAgent = "01";
			_Subject = "";
			_Sender = "";
			_Password = "";
			_BusinessDate = "";
			_Snrf = "";
			_Snrfr = "";
			_Svrf = "";
			_ProtocolVersion = "1.0";
			_MessageType = "";
			_MessageVersion = "";
			// The content defaults describe HTML text in GB2312 encoding until a caller overwrites
			// them.
			_ContentType = "text/html";
			_ContentEncoding = "GB2312";
			_EncryptedType = "";
			_Encrypted = "";
			_Token = "";
			_Cert = "";
			_SN = "";
			_DN = "";
			_XmlContent = "";
        }
		
		
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
