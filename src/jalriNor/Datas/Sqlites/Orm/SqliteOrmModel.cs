using System.Collections.Generic;
using System.IO;
using UnityEngine;
using jalriNor.Datas.Sqlites.YxSqlite;

namespace jalriNor.Datas.Sqlites.Orm
{
	/// <summary>
	/// A database file in Application.persistentDataPath. Opening it runs the model's generator,
	/// which creates, seeds or upgrades the tables; then rows are read and written through the
	/// ORM.
	/// </summary>
	public abstract class SqliteOrmModel
	{
		protected YxSqliteOrmHelper orm;

		protected SqliteOrmModel()
		{
			orm = new YxSqliteOrmHelper(Path.Combine(Application.persistentDataPath, GetDbName()));
			Generator generator = NewGenerator();
			generator.Generate(orm, generator.GetGenerateInfos());
		}

		/// <summary>File name of the database inside Application.persistentDataPath.</summary>
		protected abstract string GetDbName();

		protected abstract Generator NewGenerator();

		public List<T> SelectAll<T>() where T : new()
		{
			return orm.SelectAll<T>();
		}

		/// <summary>Writes every column of data to the stored row with the same key.</summary>
		public void Update<T>(T data)
		{
			orm.Update(data);
		}
	}
}
