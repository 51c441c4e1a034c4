/*
 * Builds and checks short "#"-wrapped tags derived from a number and a second piece of text. Each
 * builder follows the same path: it takes a key from part of one string and RC4-encrypts the bytes
 * of the other with it. It then Base64-encodes the buffer, uppercases it and wraps it in "#".
 * getTruePrefix repeats getPrefix on the part of a number after its last "#". getTruePrefix2
 * recomputes getPrefix2's tag and returns it only when it matches the tag already present.
 */
using System;
using System.Text;

namespace telberix.checkcommon
{
	using AssemblyInfo = com.ms.wfc.app.AssemblyInfo;
	public class CommPrefix
	{
		public CommPrefix()
		{
		}
		//返回"#"+ Base64(rc4(预置信息去掉首尾各1位))+"#"
		public static System.String getPrefix(System.String strSingleNo, System.String strPreinfo)
		{
			// Ten characters are required. The key is characters 2 to 7; for example, "AB12345678"
			// gives "123456".
			int iLen = strSingleNo.Length;
			if (iLen < 10)
			{
				return "";
			}
			System.String strTimechr = "";
			strTimechr = strSingleNo.Substring(2,6);
				 if (strPreinfo.Length < 3) return "";
				 // Drops the first and last character, so "[abc]" becomes "abc". Input shorter
				 // than three characters has already returned empty.
				 strPreinfo = strPreinfo.Substring(1, strPreinfo.Length - 2);
				 sbyte[] pKey = com.ms.vjsharp.lang.StringImpl.getBytes(strTimechr);
				 sbyte[] pszText = com.ms.vjsharp.lang.StringImpl.getBytes(strPreinfo);
				 telberix.checkcommon.Encryption objencry = new telberix.checkcommon.Encryption();
				 // The Base64 step encodes pszText itself, so the result depends on RC4 writing
				 // its output into the buffer it was given.
				 objencry.RC4(pszText, pszText.Length, pKey);
				 //取得base64值
				telberix.checkcommon.CommBASE64Encoder en4 = new telberix.checkcommon.CommBASE64Encoder();
				strPreinfo =  en4.encodeBuffer(pszText);
				strPreinfo = new System.Text.StringBuilder(strPreinfo.ToUpper()).Insert(0, '#').Append('#').ToString();
				return strPreinfo;
		}
		//返回#+Base64(rc4(注册号后3位))+#
		public static System.String  getPrefix2(System.String strRegNo, System.String strInvNo)
		{
			// Uppercasing first means the key ignores letter case, as getTruePrefix2 also
			// uppercases its input.
			strInvNo = strInvNo.ToUpper();
			
			int iLen = strRegNo.Length;
			if (iLen < 10)
			{
				return "";
			}
			System.String strRegstr = "";
			// The encrypted text is the last three characters of the registration number.
			strRegstr = strRegNo.Substring(iLen - 3);

			int iInvLen = strInvNo.Length;
			System.String strInvstr = "";
			// The key depends on length: under 7 characters takes the whole number, exactly 7
			// takes the last six, and 8 or more takes characters 2 to 7. For example, "X123456"
			// and "AB123456" both give "123456".
			if( iInvLen < 7 )
				strInvstr = strInvNo;
			else if( iInvLen < 8 )
				strInvstr = strInvNo.Substring( iInvLen - 6 );
			else
				strInvstr = strInvNo.Substring( 2, 6 );

				 sbyte[] pKey = com.ms.vjsharp.lang.StringImpl.getBytes(strInvstr);
				 sbyte[] pszText = com.ms.vjsharp.lang.StringImpl.getBytes(strRegstr);
				 telberix.checkcommon.Encryption objencry = new telberix.checkcommon.Encryption();
				 objencry.RC4(pszText, pszText.Length, pKey);
				 //取得base64值
			telberix.checkcommon.CommBASE64Encoder en4 = new telberix.checkcommon.CommBASE64Encoder();
				 strRegstr =  en4.encodeBuffer(pszText);
			strRegstr = new System.Text.StringBuilder(strRegstr.ToUpper()).Insert(0, '#').Append('#').ToString();
				 return strRegstr; 
		}

		//获取真实的单证号
		public static System.String getTruePrefix(System.String strSingleNo, System.String strPreinfo)
		{
			int iLen = strSingleNo.Length;
			if (iLen < 15)
			{
				return "";
			}
			int ipos = strSingleNo.LastIndexOf('#');
			if( ipos == strSingleNo.Length )
				return "";
			// Without a "#", LastIndexOf returns -1 and the whole string is used.
			System.String strConn = strSingleNo.Substring( ipos + 1 );
				if (strPreinfo.Length < 3) return "";
				strPreinfo = strPreinfo.Substring(1, strPreinfo.Length - 2);
				if( strConn.Length < 10 )
				{
					return "";
				}
				System.String strTimechr = "";
				// Applies getPrefix's key rule to the part after the last "#". So when the whole
				// string has at least 15 characters and that part at least 10, the result equals
				// getPrefix on that part with the same preset text.
				strTimechr = strConn.Substring(2,6);
				sbyte[] pKey = com.ms.vjsharp.lang.StringImpl.getBytes(strTimechr);
				sbyte[] pszText = com.ms.vjsharp.lang.StringImpl.getBytes(strPreinfo);
				telberix.checkcommon.Encryption objencry = new telberix.checkcommon.Encryption();
				objencry.RC4(pszText, pszText.Length, pKey);
				//取得base64值
			telberix.checkcommon.CommBASE64Encoder en4 = new telberix.checkcommon.CommBASE64Encoder();
				strPreinfo =  en4.encodeBuffer(pszText);
				strPreinfo = new System.Text.StringBuilder(strPreinfo.ToUpper()).Insert(0, '#').Append('#').ToString();
				return strPreinfo;
		}
		//得到真实注册号
		public static System.String  getTruePrefix2(System.String strRegNo, System.String strInvNo)
		{
			strInvNo = strInvNo.ToUpper();
			
			int iLen = strRegNo.Length;
			if (iLen < 10)
			{
				return "";
			}
			System.String strRegstr = "";
			strRegstr = strRegNo.Substring(iLen - 3);
			//取得#xxxx#的xxx
			int ipos = strInvNo.LastIndexOf('#');
			// Input must look like "#H#C" with H and C both non-empty. For example,
			// "#ABCD#AB123456" gives H "ABCD" and C "AB123456".
			if( !strInvNo.StartsWith( "#" ) )
				return "";
			if( ipos < 2 )
				return "";
			if( strInvNo.EndsWith( "#" ) )
				return "";
			
			System.String strRegH = strInvNo.Substring( 1, ipos - 1 );
			System.String strRegC = strInvNo.Substring( ipos + 1 );

			ipos = strRegC.Length;
			System.String strSubNo = "";
			// C picks the key by the same length rule as getPrefix2, so a tag built there for the
			// same registration number and C is reproduced here.
			if( ipos < 7 )
				strSubNo = strRegC;
			else if( ipos < 8 )
				strSubNo = strRegC.Substring( ipos - 6 );
			else
				strSubNo = strRegC.Substring( 2, 6 );

				 sbyte[] pKey = com.ms.vjsharp.lang.StringImpl.getBytes(strSubNo);
				 sbyte[] pszText = com.ms.vjsharp.lang.StringImpl.getBytes(strRegstr);
				 telberix.checkcommon.Encryption objencry = new telberix.checkcommon.Encryption();
				 objencry.RC4(pszText, pszText.Length, pKey);
				 //取得base64值
			telberix.checkcommon.CommBASE64Encoder en4 = new telberix.checkcommon.CommBASE64Encoder();
					 strRegstr =  en4.encodeBuffer(pszText);
				strRegstr = strRegstr.ToUpper();
				// Both sides are uppercase because strInvNo was uppercased before H was cut from
				// it; a mismatch returns empty.
				if( !strRegstr.Equals( strRegH ) )
					return "";

				strRegstr = new System.Text.StringBuilder(strRegstr).Insert(0, '#').Append('#').ToString();
				return strRegstr; 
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
