// Stand-in for the Visual J# runtime (java.lang): only the members the back end calls.
using System.Collections.Generic;
using System.Globalization;

namespace java.lang
{
	public class Exception : global::System.Exception
	{
		public Exception() { }
		public Exception(string message) : base(message) { }
	}

	public class Double
	{
		public static double parseDouble(string s)
		{
			// Bad text throws FormatException here, not Java's NumberFormatException, and a
			// trailing d or f suffix that Java accepts is refused.
			return global::System.Double.Parse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
		}
	}

	public class Integer
	{
		private readonly int value;
		public Integer(string s) { value = parseInt(s); }
		public int intValue() { return value; }
		public static int parseInt(string s)
		{
			// Bad or out-of-range text throws FormatException or OverflowException here, where
			// Java throws NumberFormatException for both.
			return global::System.Int32.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}
	}

	public class Long
	{
		public static long parseLong(string s)
		{
			return global::System.Int64.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}
	}

	public class StringBuffer
	{
		private readonly global::System.Text.StringBuilder sb;
		public StringBuffer() { sb = new global::System.Text.StringBuilder(); }
		public StringBuffer(int capacity) { sb = new global::System.Text.StringBuilder(capacity); }
		public StringBuffer append(string s) { sb.Append(s ?? "null"); return this; }
		public StringBuffer append(int i) { sb.Append(i); return this; }
		public StringBuffer append(long l) { sb.Append(l); return this; }
		public void setLength(int n) { sb.Length = n; }
		public string toString() { return sb.ToString(); }
		public override string ToString() { return sb.ToString(); }
	}

	public class PrintStream
	{
		public void println(string s) { global::System.Console.WriteLine(s); }
	}

	public class System
	{
		public static readonly PrintStream @out = new PrintStream();
	}

	/// <summary>
	/// A real thread that runs run(). activeCount/enumerate see the live threads started through
	/// this class, plus the caller's own thread.
	/// </summary>
	public class Thread
	{
		private static readonly List<Thread> started = new List<Thread>();
		private static int counter;
		private readonly global::System.Threading.Thread thread;
		private string name;

		public Thread()
		{
			thread = new global::System.Threading.Thread(run);
			// Background threads here never keep the process alive, unlike Java threads started
			// from a non-daemon thread.
			thread.IsBackground = true;
			name = "Thread-" + global::System.Threading.Interlocked.Increment(ref counter);
		}

		private Thread(global::System.Threading.Thread current)
		{
			thread = current;
			name = current.Name ?? "main";
		}

		public virtual void run() { }

		public void start()
		{
			lock (started)
			{
				started.RemoveAll(t => !t.thread.IsAlive);
				started.Add(this);
			}
			thread.Start();
		}

		public void setName(string name) { this.name = name; }
		public string getName() { return name; }
		public bool isAlive() { return thread.IsAlive; }
		public void join() { thread.Join(); }

		private static List<Thread> live()
		{
			var current = global::System.Threading.Thread.CurrentThread;
			lock (started)
			{
				var list = started.FindAll(t => t.thread.IsAlive && t.thread != current);
				var own = started.Find(t => t.thread == current);
				list.Insert(0, own ?? new Thread(current));
				return list;
			}
		}

		public static int activeCount() { return live().Count; }

		public static int enumerate(Thread[] array)
		{
			var list = live();
			int n = global::System.Math.Min(array.Length, list.Count);
			list.CopyTo(0, array, 0, n);
			return n;
		}

		public virtual new object MemberwiseClone() { return base.MemberwiseClone(); }
	}
}
