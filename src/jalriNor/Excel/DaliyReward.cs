/*
 * Holds one daily reward row mapped through ORM column attributes, keyed by id, with the reward
 * fields and last_got_day flagged Upgrade. Equality uses only id, which DataId also exposes.
 */
namespace jalriNor.Excel
{
	using System;
	using UnityEngine;
	using jalriNor.Datas.Sqlites.Orm;
	using jalriNor.Datas.Sqlites.Orm.Attributes;

	[Serializable]
	public class DaliyReward : IDataItem<String> {
		[Column(IsPrimaryKey=true)]
		public String id;

		[Column(Upgrade=true)]
		public String reward_id;

		[Column(Upgrade=true)]
		public Int32 reward_num;

		[Column(Upgrade=true)]
		public Int32 last_got_day;

		public override bool Equals (System.Object obj)
		{
			// A non-DaliyReward argument throws InvalidCastException, and a null id on either side
			// throws NullReferenceException.
			return id.Equals (((DaliyReward)obj).id);
		}

		#region jalriNor.Datas.Sqlites.Orm.IDataItem<System.String> implementation

		[Column(Ignore = true)]
		public virtual string DataId {
			set{ this.id = value;}
			get{ return this.id;}

		}
		#endregion
	}
}
