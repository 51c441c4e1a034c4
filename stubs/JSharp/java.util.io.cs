// Stand-in for the Visual J# runtime (java.util, java.io): only the members the back end calls.
namespace java.util
{
	public class Vector
	{
		private readonly System.Collections.Generic.List<object> items = new System.Collections.Generic.List<object>();
		public void addElement(object o) { lock (items) items.Add(o); }
		public object elementAt(int i) { lock (items) return items[i]; }
		public int size() { lock (items) return items.Count; }
	}
}

namespace java.io
{
	public class InputStream { }
	public class FileInputStream : InputStream { }
	public class ByteArrayInputStream : InputStream { }
	public class CharArrayReader { }
	public class IOException : java.lang.Exception { }
	public class FileNotFoundException : IOException { }

	public class File
	{
		private readonly string path;
		public File(string path) { this.path = path; }

		/// <summary>The names in the folder, or null when it is not a folder.</summary>
		public string[] list()
		{
			if (!System.IO.Directory.Exists(path))
				return null;
			return System.Array.ConvertAll(System.IO.Directory.GetFileSystemEntries(path), System.IO.Path.GetFileName);
		}
	}
}
