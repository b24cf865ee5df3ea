using System.Collections.Generic;

namespace jalriNor.Datas.Sqlites.Orm
{
	/// <summary>
	/// Creates, seeds and upgrades a model's tables. SqliteOrmModel calls
	/// Generate(orm, GetGenerateInfos()) each time it opens its database.
	/// </summary>
	public abstract class Generator
	{
		public abstract List<GenerateInfo> GetGenerateInfos();

		public abstract void Generate(IOrm orm, List<GenerateInfo> generateInfos);
	}
}
