namespace jalriNor.Datas.Sqlites.Orm
{
	/// <summary>
	/// Input a Generator may ask for before it fills the database (see Generator.GetGenerateInfos).
	/// </summary>
	public class GenerateInfo
	{
	}
}
