using System;

namespace jalriNor.Datas.Sqlites.Orm.Attributes
{
	/// <summary>
	/// Marks a member of a row class: IsPrimaryKey names the key column, which is all the ORM
	/// reads; the row classes also label their shop data (Upgrade) and DataId, which is not a
	/// column (Ignore).
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class ColumnAttribute : Attribute
	{
		public bool IsPrimaryKey { get; set; }
		public bool Upgrade { get; set; }
		public bool Ignore { get; set; }
	}
}
