/*
 * Holds one cash shop row mapped through ORM column attributes, with id as the primary key and the
 * other fields flagged Upgrade. Equality compares only id, and DataId reads and writes that same
 * field.
 */
namespace jalriNor.Excel
{
	using System;
	using UnityEngine;
	using jalriNor.Datas.Sqlites.Orm;
	using jalriNor.Datas.Sqlites.Orm.Attributes;

	[Serializable]
	public class CashShop : IDataItem<String> {
		[Column(IsPrimaryKey=true)]
		public String id;

		[Column(Upgrade=true)]
		public String icon;

		[Column(Upgrade=true)]
		public String introduction;

		[Column(Upgrade=true)]
		public Int32 num;

		[Column(Upgrade=true)]
		public float price;

		public override bool Equals (System.Object obj)
		{
			// This throws InvalidCastException for a non-CashShop argument and
			// NullReferenceException when either id is null.
			return id.Equals (((CashShop)obj).id);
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
