// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which is Windows-only and served by
// no package registry here. It hands the work to SQLite through Mono.Data.Sqlite, with only the
// members that src/ calls, and takes the SQL of src/ as SQL Server Compact does: INSERT without
// INTO, IDENTITY(1,1), DEFAULT GETDATE(), GETDATE() and DATEDIFF(d|wk|m|q|yy, start, end).
// The connection string's SSCE:Database Password and SSCE:Encrypt Database are accepted and not
// applied: the file is a plain SQLite file.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public class SqlCeException : DbException
	{
		public SqlCeException(Exception inner) : base(inner.Message, inner) {}
	}

	public class SqlCeEngine
	{
		private string connStr;

		public SqlCeEngine(string connStr)
		{
			this.connStr = connStr;
		}

		public void CreateDatabase()
		{
			if (File.Exists(SqlCeConnection.DataSource(connStr)))
				throw new SqlCeException(new IOException("The database file already exists."));
			SqlCeConnection cnn = new SqlCeConnection(connStr);
			cnn.Open();
			cnn.Close();
		}
	}

	public class SqlCeConnection
	{
		internal SqliteConnection Sqlite;
		internal List<SqliteDataReader> Readers = new List<SqliteDataReader>();

		static SqlCeConnection()
		{
			SqliteFunction.RegisterFunction(typeof(GetDate));
			SqliteFunction.RegisterFunction(typeof(DateDiff));
		}

		public SqlCeConnection(string connStr)
		{
			Sqlite = new SqliteConnection("Data Source=" + DataSource(connStr));
		}

		internal static string DataSource(string connStr)
		{
			foreach (string part in connStr.Split(';'))
			{
				string[] pair = part.Split(new char[] {'='}, 2);
				if (pair.Length == 2 && pair[0].Trim().ToLowerInvariant() == "data source")
					return pair[1].Trim();
			}
			throw new ArgumentException("The connection string names no Data Source.");
		}

		public void Open()
		{
			try
			{
				Sqlite.Open();
			}
			catch (SqliteException ex)
			{
				throw new SqlCeException(ex);
			}
		}

		public SqlCeTransaction BeginTransaction()
		{
			try
			{
				return new SqlCeTransaction(Sqlite.BeginTransaction());
			}
			catch (SqliteException ex)
			{
				throw new SqlCeException(ex);
			}
		}

		// Readers left open by the caller end with their connection, and a transaction that was
		// not committed is rolled back, as in SQL Server Compact.
		public void Close()
		{
			foreach (SqliteDataReader reader in Readers)
				reader.Close();
			Readers.Clear();
			Sqlite.Close();
		}

		public SqlCeCommand CreateCommand()
		{
			return new SqlCeCommand("", this);
		}
	}

	public class SqlCeCommand
	{
		private SqlCeConnection connection;
		public string CommandText;
		public SqlCeTransaction Transaction;
		public SqlCeParameterCollection Parameters = new SqlCeParameterCollection();

		public SqlCeCommand(string commandText, SqlCeConnection connection)
		{
			CommandText = commandText;
			this.connection = connection;
		}

		// A new SQLite command each time, so that several readers of one command stay open.
		private SqliteCommand ToSqlite()
		{
			string sql = Regex.Replace(CommandText, @"^\s*insert\s+(?!into\b)", "INSERT INTO ", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bIDENTITY\s*\(\s*1\s*,\s*1\s*\)(.*?primary\s+key)", "$1 AUTOINCREMENT", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bdefault\s+(GETDATE\s*\(\s*\))", "default ($1)", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bDATEDIFF\s*\(\s*(\w+)\s*,", "DATEDIFF('$1',", RegexOptions.IgnoreCase);
			SqliteCommand cmd = connection.Sqlite.CreateCommand();
			cmd.CommandText = sql;
			cmd.Transaction = Transaction == null ? null : Transaction.Sqlite;
			// SQL Server Compact lets a command carry parameters that its statement doesn't use.
			foreach (SqlCeParameter p in Parameters.List)
			{
				if (Regex.IsMatch(sql, Regex.Escape(p.ParameterName) + @"\b"))
					cmd.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value));
			}
			return cmd;
		}

		public int ExecuteNonQuery()
		{
			try
			{
				using (SqliteCommand cmd = ToSqlite())
					return cmd.ExecuteNonQuery();
			}
			catch (SqliteException ex)
			{
				throw new SqlCeException(ex);
			}
		}

		public SqlCeDataReader ExecuteReader()
		{
			try
			{
				SqliteDataReader reader = ToSqlite().ExecuteReader();
				connection.Readers.Add(reader);
				return new SqlCeDataReader(reader);
			}
			catch (SqliteException ex)
			{
				throw new SqlCeException(ex);
			}
		}
	}

	public class SqlCeTransaction
	{
		internal SqliteTransaction Sqlite;

		internal SqlCeTransaction(SqliteTransaction transaction)
		{
			Sqlite = transaction;
		}

		public void Commit()
		{
			try
			{
				Sqlite.Commit();
			}
			catch (SqliteException ex)
			{
				throw new SqlCeException(ex);
			}
		}
	}

	public class SqlCeParameter
	{
		public string ParameterName;
		public object Value;

		public SqlCeParameter(string name, object value)
		{
			ParameterName = name;
			Value = value;
		}

		public SqlCeParameter(string name, SqlDbType type)
		{
			ParameterName = name;
		}
	}

	public class SqlCeParameterCollection
	{
		internal List<SqlCeParameter> List = new List<SqlCeParameter>();

		public SqlCeParameter Add(SqlCeParameter parameter)
		{
			List.Add(parameter);
			return parameter;
		}

		public SqlCeParameter Add(string name, SqlDbType type)
		{
			return Add(new SqlCeParameter(name, type));
		}

		public SqlCeParameter AddWithValue(string name, object value)
		{
			return Add(new SqlCeParameter(name, value));
		}

		public SqlCeParameter this[string name]
		{
			get { return List.Find(p => p.ParameterName == name); }
		}
	}

	public class SqlCeDataReader
	{
		private SqliteDataReader reader;

		internal SqlCeDataReader(SqliteDataReader reader)
		{
			this.reader = reader;
		}

		public bool Read()
		{
			try
			{
				return reader.Read();
			}
			catch (SqliteException ex)
			{
				throw new SqlCeException(ex);
			}
		}

		public object this[string name]
		{
			get { return reader[name]; }
		}

		public void Close()
		{
			reader.Close();
		}
	}

	// GETDATE(): the local date and time.
	[SqliteFunction(Name = "GETDATE", Arguments = 0, FuncType = FunctionType.Scalar)]
	internal class GetDate : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			return DateTime.Now;
		}
	}

	// DATEDIFF(part, start, end): the day, Sunday-started week, month, quarter or year
	// boundaries crossed from start to end, as SQL Server counts them.
	[SqliteFunction(Name = "DATEDIFF", Arguments = 3, FuncType = FunctionType.Scalar)]
	internal class DateDiff : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			DateTime start = Convert.ToDateTime(args[1], CultureInfo.InvariantCulture);
			DateTime end = Convert.ToDateTime(args[2], CultureInfo.InvariantCulture);
			switch (args[0].ToString().ToLowerInvariant())
			{
				case "d":
					return (end.Date - start.Date).Days;
				case "wk":
					return (end.Date.AddDays(-(int)end.DayOfWeek) - start.Date.AddDays(-(int)start.DayOfWeek)).Days / 7;
				case "m":
					return (end.Year - start.Year) * 12 + end.Month - start.Month;
				case "q":
					return (end.Year - start.Year) * 4 + (end.Month - 1) / 3 - (start.Month - 1) / 3;
				case "yy":
					return end.Year - start.Year;
			}
			throw new ArgumentException("DATEDIFF does not know the date part " + args[0]);
		}
	}
}
