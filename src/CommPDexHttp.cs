/*
 * Exchanges messages with an HTTP platform. init reads the base URL from PDexHttp.ini and the corp
 * code from the registration file, hashes the corp password, and stores three endpoint URLs in
 * static fields shared by all instances. SendData, ReceiveData and Confirm use PUT, GET and POST
 * through GetHttpWebData. That method sends the message fields as GB2312 URL-encoded headers and
 * returns the reply text, or "" on any failure. ParseResponseMsg then loads the reply into the
 * public result fields. Progress and errors go to the optional _PrintMessageOut callback.
 */
namespace telberix
{
	using System;

	using System.Xml;
	using System.IO;
	using System.Net;
	using System.Text;
	using System.Web;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Summary description for CommPDexHttp.
	/// </summary>
	public partial class CommPDexHttp
	{
		/// <summary>
		/// These fields are static, so one successful init sets the endpoints for every instance.
		/// Before init succeeds they are null, and the request fails inside GetHttpWebData's try
		/// block, which returns "".
		/// </summary>
		private static String _HttpUrl;
		/// <summary>
		/// The path is fixed when the class is first initialised, using the current directory at
		/// that moment.
		/// </summary>
		private static String _UrlIniFile = GlobalParam.getCurrentDir() + "\\telberix\\PDexHttp.ini";
		private static String _SendMessageUrl;
		private static String _ReceiveMessageUrl;
		private static String _ConfirmMessageUrl;

		/// <summary>
		/// These labels appear only in printed progress and error messages; they are never sent to
		/// the platform.
		/// </summary>
		private static String _Send = "SendMessage";
		private static String _Receive = "ReceiveMessage";
		private static String _Confirm = "ConfrimMessage";

		public XmlNode _ResultContent = null;
		public String _ReceiptType = "";
		public String _ResultCode = "";
		public String _ResultDetail = "";
		public PrintMessageOut _PrintMessageOut = null;

		public CommPDexHttp()
		{
		}

		/// <summary>
		/// Returns false, leaving the endpoint URLs untouched, when the ini file or its HttpUrl
		/// value is missing.
		/// </summary>
		public virtual bool init()
		{
			if (!File.Exists(_UrlIniFile))
			{
				return false;
			}

			java.lang.StringBuffer strBuffer = new java.lang.StringBuffer(255);

			com.ms.win32.Kernel32.GetPrivateProfileString("PDexHttp", "HttpUrl",
				"", strBuffer, 255, _UrlIniFile);

			String strTmp = strBuffer.ToString();
			if (!strTmp.Equals(""))
			{
				_HttpUrl = strTmp;
			}
			else
			{
				return false;
			}

			String strCorpCode = "test";

			String strPassword = "test";

			// Reuses the same buffer; a missing CorpCode key yields "".
			com.ms.win32.Kernel32.GetPrivateProfileString("RegInfo", "CorpCode",
				"", strBuffer, 255, GlobalParam.strRegFile);

			strCorpCode = strBuffer.ToString();

			strPassword = GlobalParam.GetCorpPassword();

			// An empty password clears the base URL and stops init before the endpoint URLs are
			// rebuilt.
			if ((strPassword.Equals("")))
			{
				_HttpUrl = "";
				return false;
			}
			strPassword = GetMD5String(strPassword).ToUpper();

			// With base B, corp code C and hashed password H, the send URL is
			// "B/sendMessage?UserName=C&Password=H"; the other two URLs differ only in the path.
			_SendMessageUrl = String.Format("{0}/sendMessage?UserName={1}&Password={2}",
				_HttpUrl, strCorpCode, strPassword);

			_ReceiveMessageUrl = String.Format("{0}/receiveMessage?UserName={1}&Password={2}",
				_HttpUrl, strCorpCode, strPassword);

			_ConfirmMessageUrl = String.Format("{0}/confirmMessage?UserName={1}&Password={2}",
				_HttpUrl, strCorpCode, strPassword);

			// The hashed password is masked as "******" in every printed URL.
			PrintMessage(new java.lang.StringBuffer().append("发送地址:").
				append(_SendMessageUrl.Replace(strPassword, "******")).ToString());
			PrintMessage(new java.lang.StringBuffer().append("回执地址:").
				append(_ReceiveMessageUrl.Replace(strPassword, "******")).ToString());
			PrintMessage(new java.lang.StringBuffer().append("回执确认地址:")
				.append(_ConfirmMessageUrl.Replace(strPassword, "******")).ToString());

			return true;
		}

		public virtual String SendData(PDexMessage message)
		{
			return GetHttpWebData(_SendMessageUrl, "PUT", _Send, message);
		}

		public virtual String ReceiveData(PDexMessage message)
		{
			return GetHttpWebData(_ReceiveMessageUrl, "GET", _Receive, message);
		}

		public virtual String Confirm(PDexMessage message)
		{
			return GetHttpWebData(_ConfirmMessageUrl, "POST", _Confirm,
				message);
		}

		/// <summary>
		/// Clears the result fields first, so a failed parse leaves no earlier code, detail or
		/// content behind.
		/// </summary>
		public virtual bool ParseResponseMsg(String strMsgXml)
		{
			_ResultCode = "";
			_ResultDetail = "";
			_ResultContent = null;
			if ((strMsgXml.Equals("")))
			{
				return false;
			}
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, external entities and DTDs referenced by the reply are not fetched
			// while loading.
			xmlDoc.XmlResolver = null;
			try
			{
				xmlDoc.LoadXml(strMsgXml);
			}
			catch (System.Xml.XmlException e)
			{
				PrintMessage(new java.lang.StringBuffer().append(
					"加载Http回应报文异常：").append(e.Message).ToString());
				return false;
			}
			// Receipt_Type and ResultCode are required, while Result_Detail and Content are
			// optional. Content is kept only when its text is non-empty.
			XmlNode node = xmlDoc.SelectSingleNode("Result/Header/Receipt_Type");
			if ((node == null) || (node.InnerText.Equals("")))
			{
				PrintMessage("没有平台回执类型");
				return false;
			}
			_ReceiptType = node.InnerText;
			node = xmlDoc.SelectSingleNode("Result/Header/ResultCode");
			if ((node == null) || (node.InnerText.Equals("")))
			{
				PrintMessage("没有平台响应代码");
				return false;
			}
			_ResultCode = node.InnerText;
			node = xmlDoc.SelectSingleNode("Result/Header/Result_Detail");
			if (node != null)
			{
				_ResultDetail = node.InnerText;
			}
			node = xmlDoc.SelectSingleNode("Result/Content");
			if (node != null && !(node.InnerText.Equals("")))
			{
				_ResultContent = node;
			}
			PrintMessage(new java.lang.StringBuffer().append("Receipt_Type:")
				.append(_ReceiptType).append(" ResultCode").append(_ResultCode).
				append(" Result_Detail:").append(_ResultDetail).ToString());
			// The fields stay filled even on failure. For example, a ResultCode of "0001" returns
			// false with _ResultDetail still set.
			if (!_ResultCode.Equals("0000"))
			{
				return false;
			}
			return true;
		}

		private void AddHeaders(HttpWebRequest request, PDexMessage message)
		{
			// Every header value is URL-encoded as GB2312 bytes, so non-ASCII text travels as %XX
			// escapes.
			request.Headers.Add("Aprf", GetUrlGB2312String(message._Aprf));
			request.Headers.Add("SubAprf", GetUrlGB2312String(message.
				_SubAprf));
			request.Headers.Add("UserAgent", GetUrlGB2312String(message.
				_UserAgent));
			request.Headers.Add("Subject", GetUrlGB2312String(message.
				_Subject));
			request.Headers.Add("BusinessDate", GetUrlGB2312String(message.
				_BusinessDate));
			request.Headers.Add("Snrf", GetUrlGB2312String(message._Snrf));
			request.Headers.Add("Snrfr", GetUrlGB2312String(message._Snrfr));
			request.Headers.Add("Svrf", GetUrlGB2312String(message._Svrf));
			request.Headers.Add("Protocol-Version", GetUrlGB2312String(
				message._ProtocolVersion));
			request.Headers.Add("Message-Type", GetUrlGB2312String(message.
				_MessageType));
			request.Headers.Add("Message-Version", GetUrlGB2312String(message.
				_MessageVersion));
			request.Headers.Add("Content-Encoding", GetUrlGB2312String(message.
				_ContentEncoding));
			request.Headers.Add("Encrypted-Type", GetUrlGB2312String(message.
				_EncryptedType));
			request.Headers.Add("Encrypted", GetUrlGB2312String(message.
				_Encrypted));
			request.Headers.Add("Token", GetUrlGB2312String(message._Token));
			request.Headers.Add("Cert", GetUrlGB2312String(message._Cert));
			request.Headers.Add("SN", GetUrlGB2312String(message._SN));
			request.Headers.Add("DN", GetUrlGB2312String(message._DN));
		}

		private String GetUrlGB2312String(String instr)
		{
			return System.Web.HttpUtility.UrlEncode(instr, System.Text.Encoding.
				GetEncoding("GB2312"));
		}

		private String GetUrlDecodeString(String instr)
		{
			return System.Web.HttpUtility.UrlDecode(instr, System.Text.Encoding.
				GetEncoding("GB2312"));
		}

		/// <summary>
		/// Encodes the GB2312 bytes of the text; GetStringFromBase64String reverses it with the
		/// same encoding.
		/// </summary>
		public virtual String GetBase64String(String strText)
		{
			return System.Convert.ToBase64String(System.Text.Encoding.GetEncoding
				("GB2312").GetBytes(strText));
		}

		public virtual String GetStringFromBase64String(String strText)
		{
			return System.Text.Encoding.GetEncoding("GB2312").GetString(System.Convert
				.FromBase64String(strText));
		}

		private String GetMD5String(String strText)
		{
			// An empty password yields "" without calling the hash.
			if ((strText.Equals("")))
			{
				return "";
			}
			return telberix.net.EncryOrgCode.GetMd5Str(strText);
		}

		public virtual String FormatPDexDateTime(System.DateTime dt)
		{
			// Produces 14 digits, year, month, day, 24-hour hour, minute and second, with no
			// separators.
			return dt.ToString("yyyyMMddHHmmss");

		}

		/// <summary>
		/// Returns strDefaultValue only when no node matches. An existing but empty node returns
		/// "".
		/// </summary>
		public virtual String GetXmlNodeValue(XmlDocument doc, String strNodeName, String strDefaultValue)
		{
			XmlNode node = doc.SelectSingleNode(strNodeName);
			String strTmp = strDefaultValue;
			if (node != null)
			{
				strTmp = node.InnerText;
			}
			return strTmp;


		}

		/// <summary>
		/// The XPath is evaluated relative to node; a missing child yields "".
		/// </summary>
		public virtual String GetXmlNodeValue(XmlNode node, String strNodeName)
		{
			XmlNode nodenew = node.SelectSingleNode(strNodeName);
			if (nodenew == null)
			{
				return "";
			}
			return nodenew.InnerText;

		}

		private XmlElement addChildElement(XmlDocument DOMDecl,
			XmlElement ParentElement, String strElementName, String strText)
		{
			XmlElement element = DOMDecl.CreateElement(strElementName);
			// Null or empty text leaves an empty element. The element is still appended and
			// returned, so children can be added to it.
			if ((strText != null) && (strText.Length > 0))
			{
				element.InnerText = strText;
			}

			ParentElement.AppendChild(element);
			return element;
		}

		private void PrintMessage(String strMsg)
		{
			// Does nothing without a callback. Otherwise the message is sent with a trailing CRLF.
			if (_PrintMessageOut != null)
			{
				_PrintMessageOut.invoke(new java.lang.StringBuffer().append(strMsg).
					append("\r\n").ToString());
			}
		}

		/// <summary>
		/// One request to the platform: the message's headers, its content as the body where
		/// the method carries one; the platform's answer, or "" when the request fails.
		/// </summary>
		public virtual String GetHttpWebData(String strUrl, String strMethod, String strAction, PDexMessage message)
		{
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strUrl);
				request.Method = strMethod;
				request.ContentType = message._ContentType;
				AddHeaders(request, message);
				// GET requests carry no body. The other methods send the GB2312 bytes of
				// _XmlContent.
				if (!strMethod.Equals("GET"))
				{
					byte[] data = Encoding.GetEncoding("GB2312").GetBytes(message._XmlContent);
					// The length is set before the request stream is opened, because
					// HttpWebRequest fixes the length when the stream is obtained.
					request.ContentLength = data.Length;
					using (Stream stream = request.GetRequestStream())
					{
						stream.Write(data, 0, data.Length);
					}
				}
				// GetResponse throws WebException for error status codes, so those also end in the
				// catch block and return "".
				using (WebResponse response = request.GetResponse())
				using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding("GB2312")))
				{
					String strAnswer = reader.ReadToEnd();
					PrintMessage(strAction + "完成");
					return strAnswer;
				}
			}
			catch (Exception e)
			{
				PrintMessage(strAction + "失败：" + e.Message);
				// Callers cannot tell a failed request from an empty reply; both are "", and
				// ParseResponseMsg rejects both.
				return "";
			}
		}
	} //end of class CommPDexHttp
} //end of namespace telberix
