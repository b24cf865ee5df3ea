using System;

namespace jalriNor.Datas.Sqlites.Orm.Attributes
{
	/// <summary>
	/// Marks how a field or property of a row class is stored: IsPrimaryKey names the key column,
	/// Ignore keeps the member out of the table, Upgrade flags the columns a data upgrade
	/// rewrites.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class ColumnAttribute : Attribute
	{
		public bool IsPrimaryKey { get; set; }
		public bool Upgrade { get; set; }
		public bool Ignore { get; set; }
	}
}
