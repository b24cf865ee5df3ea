using System;
using System.Collections.Generic;

namespace jalriNor.Datas.Sqlites.Orm
{
	/// <summary>
	/// Table operations on row classes: one table per class (named after it), one column per
	/// public instance field.
	/// </summary>
	public interface IOrm
	{
		bool IsTableExist<T>();

		void CreateTable<T>();

		/// <summary>Inserts the rows in list order, in one transaction, into the table of type.</summary>
		void BulkInsert<T>(List<T> datas, Type type);

		/// <summary>Every row, ordered by the key when it is an integer, else in insertion order.</summary>
		List<T> SelectAll<T>() where T : new();

		/// <summary>Updates the row with data's key, or inserts data when there is none.</summary>
		void InsertOrUpdate<T>(T data);
	}
}
