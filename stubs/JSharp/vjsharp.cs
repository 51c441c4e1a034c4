// Stand-in for the Visual J# runtime (com.ms.vjsharp, com.ms.lang, com.ms.win32, com.ms.wfc.app):
// only the members the back end calls.
using System;

namespace com.ms.vjsharp.lang
{
	public class ObjectImpl
	{
		/// <summary>The runtime's clone check; every class here may be copied.</summary>
		public static void clone(object o) { }

		public static string jloToString(object o)
		{
			return o.GetType().FullName + "@" + o.GetHashCode().ToString("x");
		}
	}

	public class StringImpl
	{
		public static bool equals(string a, string b) { return string.Equals(a, b); }
		public static sbyte[] getBytes(string s) { return (sbyte[])(Array)System.Text.Encoding.Default.GetBytes(s); }
		public static int indexOf(string s, string part) { return s.IndexOf(part, StringComparison.Ordinal); }
		public static int length(string s) { return s.Length; }
		public static string substring(string s, int begin, int end) { return s.Substring(begin, end - begin); }
		public static string trim(string s) { return s.Trim(); }
	}
}

namespace com.ms.vjsharp.cor
{
	[AttributeUsage(AttributeTargets.All)]
	public class InnerAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.All)]
	public class JavaFlagsAttribute : Attribute
	{
		public JavaFlagsAttribute(int flags) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class JavaInterfacesAttribute : Attribute
	{
		public JavaInterfacesAttribute(string interfaces) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class JavaThrownExceptionsAttribute : Attribute
	{
		public JavaThrownExceptionsAttribute(string exceptions) { }
	}
}

namespace com.ms.lang
{
	/// <summary>A J# delegate: the derived class builds the real delegate for object and method.</summary>
	public abstract class Delegate
	{
		protected object __sysDelegate;

		protected Delegate(object target, string method, string signature)
		{
			__sysDelegate = createDelegateHelper(target, method);
		}

		public abstract System.Delegate createDelegateHelper(object target, string method);

		public abstract object dynamicInvokeHelper(object[] args);
	}
}

namespace com.ms.win32
{
	public class Kernel32
	{
		/// <summary>
		/// Windows-style ini lookup: sections and keys case-insensitive, value trimmed, the
		/// default when the file, section or key is missing, at most size - 1 characters.
		/// </summary>
		public static int GetPrivateProfileString(string section, string key, string def, java.lang.StringBuffer buffer, int size, string file)
		{
			string value = def ?? "";
			if (System.IO.File.Exists(file))
			{
				bool inSection = false;
				foreach (string raw in System.IO.File.ReadAllLines(file))
				{
					string line = raw.Trim();
					if (line.StartsWith("[") && line.EndsWith("]"))
					{
						inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
						continue;
					}
					int eq = line.IndexOf('=');
					if (inSection && eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
					{
						value = line.Substring(eq + 1).Trim();
						break;
					}
				}
			}
			if (value.Length > size - 1)
				value = value.Substring(0, size - 1);
			buffer.setLength(0);
			buffer.append(value);
			return value.Length;
		}
	}
}

namespace com.ms.wfc.app
{
	public class AssemblyInfo { }
}
