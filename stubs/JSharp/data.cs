// Stand-in for the J# WFC data classes (com.ms.wfc.data), handing on to Mono.Data.Sqlite.
// execute() reads every row at once, so a Recordset stays usable while its Command runs other
// statements. SQL errors surface as AdoException. Given SQL written for Access is run as it is,
// but for "DELETE * FROM", which SQLite spells "DELETE FROM". New SQL passes its values as '?'
// parameters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace com.ms.wfc.data
{
	public class AdoException : Exception
	{
		public AdoException(string message, Exception inner) : base(message, inner) { }
	}

	public class Connection
	{
		internal SqliteConnection sqlite;
		private string connectionString = "";

		public void setConnectionString(string connectionString) { this.connectionString = connectionString; }

		public void open()
		{
			try
			{
				sqlite = new SqliteConnection(connectionString);
				sqlite.Open();
			}
			catch (Exception e)
			{
				sqlite = null;
				throw new AdoException(e.Message, e);
			}
		}

		public void close()
		{
			if (sqlite != null)
				sqlite.Close();
			sqlite = null;
		}
	}

	public class Command
	{
		private static readonly Regex deleteAll = new Regex(@"^\s*DELETE\s+\*\s+FROM", RegexOptions.IgnoreCase);
		private Connection connection;
		private string commandText = "";

		public void setActiveConnection(Connection connection) { this.connection = connection; }
		public void setCommandText(string commandText) { this.commandText = commandText; }

		public Recordset execute() { return execute(null); }

		public Recordset execute(object[] parameters)
		{
			var rows = new List<object[]>();
			var names = new List<string>();
			try
			{
				lock (connection)
				{
					using (SqliteCommand cmd = connection.sqlite.CreateCommand())
					{
						cmd.CommandText = deleteAll.Replace(commandText, "DELETE FROM");
						if (parameters != null)
							foreach (object p in parameters)
								cmd.Parameters.Add(new SqliteParameter { Value = p ?? DBNull.Value });
						using (SqliteDataReader reader = cmd.ExecuteReader())
						{
							for (int i = 0; i < reader.FieldCount; i++)
								names.Add(reader.GetName(i));
							while (reader.Read())
							{
								object[] row = new object[reader.FieldCount];
								reader.GetValues(row);
								rows.Add(row);
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				throw new AdoException(e.Message, e);
			}
			return new Recordset(names, rows);
		}

		public void executeUpdate() { execute(null); }

		public void executeUpdate(object[] parameters) { execute(parameters); }
	}

	public class Recordset
	{
		private readonly List<string> names;
		private readonly List<object[]> rows;
		private int position;

		internal Recordset(List<string> names, List<object[]> rows)
		{
			this.names = names;
			this.rows = rows;
		}

		public bool getEOF() { return position >= rows.Count; }
		/// <summary>
		/// Stepping past the end only raises the position here, whereas ADO raises an error on
		/// MoveNext once EOF is already true.
		/// </summary>
		public void moveNext() { position++; }
		/// <summary>
		/// Closing just moves to the end, so getEOF then gives true, whereas ADO raises an error
		/// when EOF is read on a closed Recordset.
		/// </summary>
		public void close() { position = rows.Count; }

		public Field getField(int index) { return new Field(rows[position][index]); }

		public Field getField(string name)
		{
			return getField(names.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)));
		}
	}

	public class Field
	{
		private readonly object value;
		internal Field(object value) { this.value = value; }

		/// <summary>null for a NULL value.</summary>
		public string getString()
		{
			if (value == null || value is DBNull)
				return null;
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public int getInt()
		{
			return value == null || value is DBNull ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}
	}
}
