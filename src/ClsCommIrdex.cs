/*
 * Gathers the settings for the exchange connection: server, login and proxy values from
 * IrdexConfig.xml in the directory GlobalParam.getCurrentDir returns, and the receiver ID from the
 * database. The constructor gives every public field a default, "0" for the two flags and empty
 * text for the rest, and loadComm overwrites them. Callers construct a fresh object and call
 * loadComm before reading any field. CommIrdex.InitConn and InitComm each do this and then copy
 * the fields onto the connection.
 */
using System;
using jlo = com.ms.vjsharp.lang;
using System.Text;
using System.Security.Cryptography;
using System.Xml;

namespace telberix
{ 
    public class ClsCommIRdex
    {
        public System.String strUseProxy;
        public System.String strUseAuth;
        public System.String strServerIP;
        public System.String strServerPort;
        public System.String strSendID;
        public System.String strSendPwd;
        /// <summary>
        /// Not read from the XML: loadComm fills it from the IrdexNo column of the active
        /// Comm_Depute_Info row, or with empty text when there is no such row.
        /// </summary>
        public System.String strRevID;
        public System.String strProxyType;
        public System.String strProxyIP;
        public System.String strProxyPort;
        public System.String strPorxyUsr;
        public System.String strProxyPwd;
        private com.ms.wfc.data.Command stmt;
        private com.ms.wfc.data.Recordset rtst;
        
        public ClsCommIRdex( )
        {
            strUseProxy = "0";
            strUseAuth = "0";
            strServerIP = "";
            strServerPort = "";
            strSendID = "";
            strSendPwd = "";
            strRevID = "";
            strProxyType = "";
            strProxyIP = "";
            strProxyPort = "";
            strPorxyUsr = "";
            strProxyPwd = "";
            
            stmt = null;
            rtst = null;
        }
        
        /// <summary>
        /// Returns false, with every default kept, when the file cannot be loaded or the query
        /// throws; once both succeed it returns true even if tags are missing.
        /// </summary>
        public virtual bool loadComm( )
		{
			System.String strCheckRevID = "";
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			// With no resolver, Load does not fetch DTDs or other external resources the file
			// refers to.
			doc.XmlResolver = null;
			System.String xmlpath = new System.Text.StringBuilder(GlobalParam.getCurrentDir()).Append("\\IrdexConfig.xml").ToString();
			System.String sql;
			
			try
			{
				// Loading comes first, so a missing or malformed file returns false before the
				// database is queried.
				doc.Load(xmlpath);
				stmt = new com.ms.wfc.data.Command();

                stmt.setActiveConnection(ClsDataBaseCheck.getConn());
				
				// Only the first row is read, so if several rows have useFlag '1' the one the
				// database returns first is used.
				sql = "SELECT IrdexNo FROM Comm_Depute_Info WHERE useFlag = '1'";
				
                stmt.setCommandText(sql);
				
				rtst = stmt.execute();
				
                if (!rtst.getEOF())
					strCheckRevID = telberix.GlobalFunc.getCorrectValue(rtst.getField(0).getString());

                // A null from getCorrectValue becomes empty text, so strRevID is never null after
                // loadComm.
                if (strCheckRevID == null)
					strCheckRevID = "";

                rtst.close();
			}
			catch (System.Exception e)
			{
				System.Console.WriteLine(e.ToString());
				java.lang.System.@out.println(e.Message);
				return false;
			}
		
			// Each block takes the first element with this name anywhere in the document; a
			// missing tag keeps the constructor default, and an empty tag stores empty text.
			System.Xml.XmlNodeList groups = doc.GetElementsByTagName("serverName");
            if (groups != null && groups.Count > 0)
			{
				System.Xml.XmlElement element = (System.Xml.XmlElement) groups[0];
				System.String str = element.InnerText;
				if (str == null)
					str = "";
				else
					strServerIP = str;
			}
			
			groups = doc.GetElementsByTagName("serverPort");
            if (groups != null && groups.Count > 0)
			{
				System.Xml.XmlElement element = (System.Xml.XmlElement) groups[0];
				System.String str = element.InnerText;
				if (str == null)
					str = "";
				else
					strServerPort = str;
			}
			groups = doc.GetElementsByTagName("userName");
            if (groups != null && groups.Count > 0)
			{
				System.Xml.XmlElement element = (System.Xml.XmlElement) groups[0];
				System.String str = element.InnerText;
				if (str == null)
					str = "";
				else
					strSendID = str;
			}
			
			groups = doc.GetElementsByTagName("password");
            if (groups != null && groups.Count > 0)
			{
				System.Xml.XmlElement element = (System.Xml.XmlElement) groups[0];
				System.String str = element.InnerText;
				if (str == null)
					str = "";
				else
					strSendPwd = str;
			}
			
			// Set only on the success path, after both the load and the query have worked.
			strRevID = strCheckRevID;
			
			// Compared exactly: true gives "1", and any other text, such as True or 1, gives "0".
			groups = doc.GetElementsByTagName("isProxy");
            if (groups != null && groups.Count > 0)
			{
				System.Xml.XmlElement element = (System.Xml.XmlElement) groups[0];
				System.String str = element.InnerText;
				if (str == null)
					str = "";
				else if (jlo.StringImpl.equals(str, "true"))
					strUseProxy = "1";
				else
					strUseProxy = "0";
			}
			
			groups = doc.GetElementsByTagName("UseAuth");
            if (groups != null && groups.Count > 0)
			{
				System.Xml.XmlElement element = (System.Xml.XmlElement) groups[0];
				System.String str = element.InnerText;
				if (str == null)
					str = "";
				else
					strUseAuth = str;
			}
			
			// Stored as written; CommIrdex recognises only Socket4 and Socket5 and treats any
			// other value as no proxy type.
			groups = doc.GetElementsByTagName("proxytype");
            if (groups != null && groups.Count > 0)
			{
				System.Xml.XmlElement element = (System.Xml.XmlElement) groups[0];
				System.String str = element.InnerText;
				if (str == null)
					str = "";
				else
					strProxyType = str;
			}
			
			groups = doc.GetElementsByTagName("ProxyHost");
            if (groups != null && groups.Count > 0)
			{
				System.Xml.XmlElement element = (System.Xml.XmlElement) groups[0];
				System.String str = element.InnerText;
				if (str == null)
					str = "";
				else
					strProxyIP = str;
			}
			
			groups = doc.GetElementsByTagName("ProxyPort");
            if (groups != null && groups.Count > 0)
			{
				System.Xml.XmlElement element = (System.Xml.XmlElement) groups[0];
				System.String str = element.InnerText;
				if (str == null)
					str = "";
				else
					strProxyPort = str;
			}
			
			groups = doc.GetElementsByTagName("ProxyUserName");
            if (groups != null && groups.Count > 0)
			{
				System.Xml.XmlElement element = (System.Xml.XmlElement) groups[0];
				System.String str = element.InnerText;
				if (str == null)
					str = "";
				else
					strPorxyUsr = str;
			}
			
			groups = doc.GetElementsByTagName("ProxyPassword");
            if (groups != null && groups.Count > 0)
			{
				System.Xml.XmlElement element = (System.Xml.XmlElement) groups[0];
				System.String str = element.InnerText;
				if (str == null)
					str = "";
				else
					strProxyPwd = str;
			}
			doc = null;
			return true;
		}
    }
}
