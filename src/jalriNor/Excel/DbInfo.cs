namespace jalriNor.Excel
{
	using System;
	using UnityEngine;
	using jalriNor.Datas.Sqlites.Orm;
	using jalriNor.Datas.Sqlites.Orm.Attributes;

	/// <summary>
	/// Key/value row about the database itself; HockeyGenerator keeps the data version under the
	/// key "version".
	/// </summary>
	[Serializable]
	public class DbInfo : IDataItem<String> {
		[Column(IsPrimaryKey=true)]
		public String key;

		[Column]
		public String value;

		#region jalriNor.Datas.Sqlites.Orm.IDataItem<System.String> implementation

		/// <summary>
		/// Not a column; DataId is another name for key.
		/// </summary>
		[Column(Ignore = true)]
		public virtual string DataId {
			set{ this.key = value;}
			get{ return this.key;}

		}
		#endregion
	}
}
