using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using jalriNor.Cs;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.Orm.Attributes;

namespace jalriNor.Datas.Sqlites.YxSqlite
{
	/// <summary>
	/// IOrm on a SQLite file. A row class maps to the table of its name; its columns are the
	/// public instance fields, the key is the one marked IsPrimaryKey. Integers are stored as INTEGER, floats as REAL,
	/// booleans and strings as TEXT ('True' / 'False', as the generators' SQL writes them).
	/// sqliteHelper runs raw SQL on the same connection.
	/// </summary>
	public class YxSqliteOrmHelper : IOrm
	{
		public YxSqliteHelper sqliteHelper;

		private static Dictionary<Type, List<Column>> columnsOfType = new Dictionary<Type, List<Column>>();

		public YxSqliteOrmHelper(string path)
		{
			sqliteHelper = new YxSqliteHelper(path);
		}

		public bool IsTableExist<T>()
		{
			DataTable result = sqliteHelper.ExecuteQuery("SELECT COUNT(*) FROM sqlite_master WHERE type='table' AND name=$p0", typeof(T).Name);
			return (long)result.Rows[0][0] > 0;
		}

		public void CreateTable<T>()
		{
			List<string> definitions = new List<string>();
			foreach (Column column in GetColumns(typeof(T))) {
				definitions.Add(Quote(column.Field.Name) + " " + SqlType(column.Field.FieldType) + (column.IsKey ? " PRIMARY KEY" : ""));
			}
			sqliteHelper.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS " + Quote(typeof(T).Name) + " (" + string.Join(", ", definitions) + ")");
		}

		public void BulkInsert<T>(List<T> datas, Type type)
		{
			sqliteHelper.ExecuteNonQuery("begin");
			foreach (T data in datas) {
				Insert(type, data);
			}
			sqliteHelper.ExecuteNonQuery("end");
		}

		public List<T> SelectAll<T>() where T : new()
		{
			List<Column> columns = GetColumns(typeof(T));
			List<string> names = new List<string>();
			string order = "rowid";
			foreach (Column column in columns) {
				names.Add(Quote(column.Field.Name));
				if (column.IsKey && SqlType(column.Field.FieldType) == "INTEGER") {
					order = Quote(column.Field.Name);
				}
			}
			DataTable table = sqliteHelper.ExecuteQuery("SELECT " + string.Join(", ", names) + " FROM " + Quote(typeof(T).Name) + " ORDER BY " + order);
			List<T> rows = new List<T>();
			foreach (DataRow dataRow in table.Rows) {
				T row = new T();
				for (int i = 0; i < columns.Count; i++) {
					columns[i].Field.SetValue(row, FromDb(dataRow[i], columns[i].Field.FieldType));
				}
				rows.Add(row);
			}
			return rows;
		}

		public void InsertOrUpdate<T>(T data)
		{
			if (Update(data) == 0) {
				Insert(data.GetType(), data);
			}
		}

		/// <summary>
		/// Writes every column of data to the row with the same key; returns the number of rows
		/// changed (0 when there is no such row).
		/// </summary>
		public int Update<T>(T data)
		{
			Type type = data.GetType();
			List<string> sets = new List<string>();
			List<object> values = new List<object>();
			Column key = null;
			foreach (Column column in GetColumns(type)) {
				if (column.IsKey) {
					key = column;
				} else {
					sets.Add(Quote(column.Field.Name) + "=$p" + values.Count);
					values.Add(ToDb(column.Field.GetValue(data)));
				}
			}
			values.Add(ToDb(key.Field.GetValue(data)));
			return sqliteHelper.ExecuteNonQuery("UPDATE " + Quote(type.Name) + " SET " + string.Join(", ", sets) + " WHERE " + Quote(key.Field.Name) + "=$p" + (values.Count - 1), values.ToArray());
		}

		private void Insert(Type type, object data)
		{
			List<string> names = new List<string>();
			List<string> parameters = new List<string>();
			List<object> values = new List<object>();
			foreach (Column column in GetColumns(type)) {
				names.Add(Quote(column.Field.Name));
				parameters.Add("$p" + values.Count);
				values.Add(ToDb(column.Field.GetValue(data)));
			}
			sqliteHelper.ExecuteNonQuery("INSERT INTO " + Quote(type.Name) + " (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", parameters) + ")", values.ToArray());
		}

		private static string Quote(string name)
		{
			return "\"" + name.Replace("\"", "\"\"") + "\"";
		}

		private static string SqlType(Type type)
		{
			if (type == typeof(int)) {
				return "INTEGER";
			}
			if (type == typeof(float)) {
				return "REAL";
			}
			return "TEXT";
		}

		private static object ToDb(object value)
		{
			if (value is bool) {
				return (bool)value ? "True" : "False";
			}
			return value;
		}

		/// <summary>Reads a stored cell back as type; booleans are stored as 'True' / 'False'.</summary>
		private static object FromDb(object value, Type type)
		{
			if (value is DBNull) {
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if (type == typeof(bool)) {
				return "True".Equals(value);
			}
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		private static List<Column> GetColumns(Type type)
		{
			List<Column> columns;
			if (!columnsOfType.TryGetValue(type, out columns)) {
				columns = new List<Column>();
				foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					ColumnAttribute attribute = ClassHelper.GetAttribute<ColumnAttribute>(field);
					columns.Add(new Column { Field = field, IsKey = attribute != null && attribute.IsPrimaryKey });
				}
				columnsOfType[type] = columns;
			}
			return columns;
		}

		private class Column
		{
			public FieldInfo Field;
			public bool IsKey;
		}
	}
}
