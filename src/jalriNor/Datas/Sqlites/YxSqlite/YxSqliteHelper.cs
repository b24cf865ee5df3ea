using System;
using System.Data;
using Microsoft.Data.Sqlite;

namespace jalriNor.Datas.Sqlites.YxSqlite
{
	/// <summary>
	/// One open connection to a SQLite file that runs SQL text. Values are bound in order to the
	/// parameters $p0, $p1, ... of the statement. Transactions are plain SQL ("begin", then
	/// "end" or "commit", or "rollback"), so every statement runs on the same connection.
	/// </summary>
	public class YxSqliteHelper
	{
		private SqliteConnection connection;

		public YxSqliteHelper(string path)
		{
			connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path }.ToString());
			connection.Open();
		}

		/// <summary>Runs a statement and returns the number of rows it changed.</summary>
		public int ExecuteNonQuery(string sql, params object[] values)
		{
			using (SqliteCommand command = NewCommand(sql, values)) {
				return command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Runs a statement and returns its result rows (none for statements that return none).
		/// Cells hold what SQLite stores: long for INTEGER, double for REAL, string for TEXT,
		/// DBNull for NULL.
		/// </summary>
		public DataTable ExecuteQuery(string sql, params object[] values)
		{
			DataTable table = new DataTable();
			using (SqliteCommand command = NewCommand(sql, values))
			using (SqliteDataReader reader = command.ExecuteReader()) {
				for (int i = 0; i < reader.FieldCount; i++) {
					table.Columns.Add(reader.GetName(i), typeof(object));
				}
				while (reader.Read()) {
					object[] row = new object[reader.FieldCount];
					reader.GetValues(row);
					table.Rows.Add(row);
				}
			}
			return table;
		}

		private SqliteCommand NewCommand(string sql, object[] values)
		{
			SqliteCommand command = connection.CreateCommand();
			command.CommandText = sql;
			for (int i = 0; i < values.Length; i++) {
				command.Parameters.AddWithValue("$p" + i, values[i] ?? DBNull.Value);
			}
			return command;
		}
	}
}
