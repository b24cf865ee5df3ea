namespace jalriNor.Datas.Sqlites.Orm
{
	/// <summary>
	/// A row that exposes its key as DataId.
	/// </summary>
	public interface IDataItem<T>
	{
		T DataId { get; set; }
	}
}
