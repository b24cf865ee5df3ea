namespace jalriNor.Excel
{
	using System;
	using UnityEngine;
	using jalriNor.Datas.Sqlites.Orm;
	using jalriNor.Datas.Sqlites.Orm.Attributes;

	/// <summary>
	/// Map row stored through the ORM, keyed by id (map_01...): the ItemShop ids of its ball and
	/// paddles and the asset names of its table, border, bottom, plane and lights.
	/// </summary>
	[Serializable]
	public class GroupConfig : IDataItem<String> {
		[Column(IsPrimaryKey=true)]
		public String id;

		[Column(Upgrade=true)]
		public String ball;

		[Column(Upgrade=true)]
		public String paddleUp;

		[Column(Upgrade=true)]
		public String paddleDown;

		[Column(Upgrade=true)]
		public String desktop;

		[Column(Upgrade=true)]
		public String border;

		[Column(Upgrade=true)]
		public String bottom;

		[Column(Upgrade=true)]
		public String plane;

		[Column(Upgrade=true)]
		public String lights;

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
