namespace jalriNor.Excel
{
	using System;
	using UnityEngine;
	using jalriNor.Datas.Sqlites.Orm;
	using jalriNor.Datas.Sqlites.Orm.Attributes;

	/// <summary>
	/// Skin shop row (puck, paddle or map) stored through the ORM, keyed by id. id, pic_name and
	/// price are shop data; display and got are the player's state, which an upgrade keeps.
	/// </summary>
	[Serializable]
	public class ItemShop : IDataItem<String> {
		[Column(IsPrimaryKey=true)]
		public String id;

		[Column(Upgrade=true)]
		public String pic_name;

		[Column(Upgrade=true)]
		public Int32 price;

		[Column]
		public bool display;

		[Column]
		public bool got;

		#region jalriNor.Datas.Sqlites.Orm.IDataItem<System.String> implementation

		/// <summary>
		/// Not a column; DataId is another name for id.
		/// </summary>
		[Column(Ignore = true)]
		public virtual string DataId {
			set{ this.id = value;}
			get{ return this.id;}

		}
		#endregion
	}
}
