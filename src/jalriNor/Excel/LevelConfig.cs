namespace jalriNor.Excel
{
	using System;
	using UnityEngine;
	using jalriNor.Datas.Sqlites.Orm;
	using jalriNor.Datas.Sqlites.Orm.Attributes;

	/// <summary>
	/// Challenge level row stored through the ORM, keyed by num (the play order, 1 to 54; ids
	/// repeat, so id is not the key). unlocked and stars are the player's progress; an upgrade
	/// keeps unlocked and resets stars, as HockeyGenerator's SQL does.
	/// </summary>
	[Serializable]
	public class LevelConfig : IDataItem<Int32> {
		[Column(Upgrade=true)]
		public String id;

		[Column(IsPrimaryKey=true)]
		public Int32 num;

		[Column(Upgrade=true)]
		public Int32 full_score;

		[Column(Upgrade=true)]
		public Int32 aiLevel;

		[Column(Upgrade=true)]
		public String border;

		[Column(Upgrade=true)]
		public String obstacle;

		[Column(Upgrade=true)]
		public Int32 extr_reward;

		[Column(Upgrade=true)]
		public Int32 reward;

		[Column]
		public bool unlocked;

		[Column(Upgrade=true)]
		public Int32 stars;

		#region jalriNor.Datas.Sqlites.Orm.IDataItem<System.Int32> implementation

		/// <summary>
		/// Not a column; DataId is another name for num.
		/// </summary>
		[Column(Ignore = true)]
		public virtual int DataId {
			set{ this.num = value;}
			get{ return this.num;}

		}
		#endregion
	}
}
