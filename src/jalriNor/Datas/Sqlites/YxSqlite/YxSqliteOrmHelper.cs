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
	/// public instance fields and read-write properties not marked [Column(Ignore=true)], the
	/// key is the one marked IsPrimaryKey. Integers are stored as INTEGER, floats as REAL,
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
				definitions.Add(Quote(column.Name) + " " + SqlType(column.Type) + (column.IsKey ? " PRIMARY KEY" : ""));
			}
			sqliteHelper.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS " + Quote(typeof(T).Name) + " (" + string.Join(", ", definitions) + ")");
		}

		public void BulkInsert<T>(List<T> datas, Type type)
		{
			sqliteHelper.ExecuteNonQuery("begin");
			try {
				foreach (T data in datas) {
					Insert(type, data);
				}
			} catch {
				sqliteHelper.ExecuteNonQuery("rollback");
				throw;
			}
			sqliteHelper.ExecuteNonQuery("end");
		}

		public List<T> SelectAll<T>() where T : new()
		{
			List<Column> columns = GetColumns(typeof(T));
			List<string> names = new List<string>();
			string order = "rowid";
			foreach (Column column in columns) {
				names.Add(Quote(column.Name));
				if (column.IsKey && SqlType(column.Type) == "INTEGER") {
					order = Quote(column.Name);
				}
			}
			DataTable table = sqliteHelper.ExecuteQuery("SELECT " + string.Join(", ", names) + " FROM " + Quote(typeof(T).Name) + " ORDER BY " + order);
			List<T> rows = new List<T>();
			foreach (DataRow dataRow in table.Rows) {
				T row = new T();
				for (int i = 0; i < columns.Count; i++) {
					columns[i].SetValue(row, FromDb(dataRow[i], columns[i].Type));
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
					sets.Add(Quote(column.Name) + "=$p" + values.Count);
					values.Add(ToDb(column.GetValue(data)));
				}
			}
			if (key == null) {
				throw new InvalidOperationException(type.Name + " has no [Column(IsPrimaryKey=true)] member");
			}
			values.Add(ToDb(key.GetValue(data)));
			return sqliteHelper.ExecuteNonQuery("UPDATE " + Quote(type.Name) + " SET " + string.Join(", ", sets) + " WHERE " + Quote(key.Name) + "=$p" + (values.Count - 1), values.ToArray());
		}

		private void Insert(Type type, object data)
		{
			List<string> names = new List<string>();
			List<string> parameters = new List<string>();
			List<object> values = new List<object>();
			foreach (Column column in GetColumns(type)) {
				names.Add(Quote(column.Name));
				parameters.Add("$p" + values.Count);
				values.Add(ToDb(column.GetValue(data)));
			}
			sqliteHelper.ExecuteNonQuery("INSERT INTO " + Quote(type.Name) + " (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", parameters) + ")", values.ToArray());
		}

		private static string Quote(string name)
		{
			return "\"" + name.Replace("\"", "\"\"") + "\"";
		}

		private static string SqlType(Type type)
		{
			if (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte)) {
				return "INTEGER";
			}
			if (type == typeof(float) || type == typeof(double)) {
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

		/// <summary>Reads a stored cell back as type; booleans accept 'True'/'False' and 1/0.</summary>
		private static object FromDb(object value, Type type)
		{
			if (value == null || value is DBNull) {
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if (type == typeof(bool)) {
				string text = value as string;
				if (text != null) {
					return text.Equals("True", StringComparison.OrdinalIgnoreCase) || text == "1";
				}
				return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
			}
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		private static List<Column> GetColumns(Type type)
		{
			List<Column> columns;
			lock (columnsOfType) {
				if (!columnsOfType.TryGetValue(type, out columns)) {
					columns = new List<Column>();
					foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
						AddColumn(columns, field, field.FieldType);
					}
					foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)) {
						if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0) {
							AddColumn(columns, property, property.PropertyType);
						}
					}
					columnsOfType[type] = columns;
				}
			}
			return columns;
		}

		private static void AddColumn(List<Column> columns, MemberInfo member, Type type)
		{
			ColumnAttribute attribute = ClassHelper.GetAttribute<ColumnAttribute>(member);
			if (attribute != null && attribute.Ignore) {
				return;
			}
			columns.Add(new Column { Member = member, Name = member.Name, Type = type, IsKey = attribute != null && attribute.IsPrimaryKey });
		}

		private class Column
		{
			public MemberInfo Member;
			public string Name;
			public Type Type;
			public bool IsKey;

			public object GetValue(object row)
			{
				FieldInfo field = Member as FieldInfo;
				return field != null ? field.GetValue(row) : ((PropertyInfo)Member).GetValue(row);
			}

			public void SetValue(object row, object value)
			{
				FieldInfo field = Member as FieldInfo;
				if (field != null) {
					field.SetValue(row, value);
				} else {
					((PropertyInfo)Member).SetValue(row, value);
				}
			}
		}
	}
}
