using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using telberix;

namespace Tests
{
	/// <summary>
	/// One working folder for the run, prepared from the shipped files of the output folder and
	/// made the current directory before any class of the library reads it.
	/// </summary>
	public static class Env
	{
		public static readonly string Dir;
		public static readonly string Shipped = AppDomain.CurrentDomain.BaseDirectory;

		static Env()
		{
			Dir = Path.Combine(Path.GetTempPath(), "telberix-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Dir);
			foreach (string sub in new[] { "dbscript", "telberix", "module10" })
				Copy(Path.Combine(Shipped, sub), Path.Combine(Dir, sub));
			File.Copy(Path.Combine(Shipped, "IrdexConfig.xml"), Path.Combine(Dir, "IrdexConfig.xml"));
			Environment.CurrentDirectory = Dir;
			File.WriteAllText(Path.Combine(Dir, "telberix", "Reg.ini"), "[RegInfo]\r\nCorpCode=3700000001\r\nPassWord_Valid=secret\r\nPrefix=#AB#\r\n");
			UI.CloseBoxes(() => ClsDataBaseCheck.getConn());
			StandInServer.Platform.Start(8095);
			StandInServer.Platform.Users["3700000001"] = "secret";
		}

		public static void Init() { }

		public static void Copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string f in Directory.GetFiles(from))
				File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
		}

		/// <summary>Runs the action with the file's text replaced (or the file removed, for null).</summary>
		public static void WithFile(string file, string text, Action action)
		{
			string saved = File.ReadAllText(file);
			if (text == null) File.Delete(file); else File.WriteAllText(file, text);
			try { action(); }
			finally { File.WriteAllText(file, saved); }
		}

		public static void Sql(string sql, params object[] args)
		{
			var cmd = new com.ms.wfc.data.Command();
			cmd.setActiveConnection(ClsDataBaseCheck.getConn());
			cmd.setCommandText(sql);
			cmd.executeUpdate(args);
		}

		public static string Value(string sql, params object[] args)
		{
			var cmd = new com.ms.wfc.data.Command();
			cmd.setActiveConnection(ClsDataBaseCheck.getConn());
			cmd.setCommandText(sql);
			var rs = cmd.execute(args);
			return rs.getEOF() ? null : rs.getField(0).getString();
		}

		private static readonly System.Collections.Generic.Dictionary<string, string> switches = new System.Collections.Generic.Dictionary<string, string>();

		/// <summary>Turns one switch of telberix\Switch.ini on or off; the others stay.</summary>
		public static void Switch(string section, string key, bool on)
		{
			switches["[" + section + "]\r\n" + key] = on ? "1" : "0";
			File.WriteAllText(Path.Combine(Dir, "telberix", "Switch.ini"), string.Join("\r\n", switches.Select(p => p.Key + "=" + p.Value)));
		}
	}

	/// <summary>
	/// Runs an action that may show message boxes, closing each one it shows and keeping its
	/// text.
	/// </summary>
	public static class UI
	{
		public static System.Collections.Generic.List<string> CloseBoxes(Action action)
		{
			var texts = new System.Collections.Generic.List<string>();
			var timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				{
					if (f.GetType().Name == "MessageBoxForm")
					{
						var field = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
						texts.Add(field == null ? f.Text : (string)field.GetValue(f));
						f.Close();
					}
				}
			};
			timer.Start();
			try { action(); }
			finally { timer.Stop(); timer.Dispose(); }
			return texts;
		}

		/// <summary>Shows a dialog modally and closes it once done() holds.</summary>
		public static void ShowUntil(Form dlg, Func<bool> done)
		{
			using (var timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate { if (done()) dlg.Close(); };
				timer.Start();
				dlg.ShowDialog();
			}
		}
	}
}

namespace Tests
{
	public static class Priv
	{
		/// <summary>A private field's value, for reading what a dialog logged.</summary>
		public static object Get(object o, string name)
		{
			return o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
		}

		public static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(o, args);
		}
	}
}
