using System;
using System.Collections.Generic;
using System.IO;
using jalriNor.Excel;
using Microsoft.Data.Sqlite;
using Xunit;

/// <summary>Tests that run the game's code in this process share its static state: one at a time.</summary>
[CollectionDefinition("InProcess", DisableParallelization = true)]
public class InProcessCollection { }

/// <summary>
/// The game's data: ConfigData on an empty data folder (HOCKEY_DATA, a new one per test) seeds
/// SQLite through HockeyGenerator and the ORM; player state outlives a reopen; an old database
/// gets the generator's upgrade SQL.
/// </summary>
[Collection("InProcess")]
public class DataTests : IDisposable
{
	readonly string oldData = Environment.GetEnvironmentVariable("HOCKEY_DATA");
	readonly string dir = Path.Combine(Path.GetTempPath(), "hockey-data-" + Guid.NewGuid().ToString("N"));

	public DataTests() { Environment.SetEnvironmentVariable("HOCKEY_DATA", dir); }

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("HOCKEY_DATA", oldData);
		SqliteConnection.ClearAllPools();
		Directory.Delete(dir, true);
	}

	/// <summary>ConfigData's model (test.db in the data folder), with raw SQL at hand.</summary>
	class Db : ConfigData.Model
	{
		public void Sql(string sql, params object[] values) { orm.sqliteHelper.ExecuteNonQuery(sql, values); }
	}

	[Fact]
	public void FirstStartSeedsEveryTable()
	{
		Assert.False(File.Exists(Path.Combine(dir, "test.db")));
		ConfigData data = new ConfigData();
		Assert.True(File.Exists(Path.Combine(dir, "test.db")));
		Assert.Equal(6, data.GetCashShopList().Count);
		Assert.Equal(7, data.GetDailyList().Count);
		List<ItemShop> items = data.GetDartShopList();
		Assert.Equal(29, items.Count);
		Assert.Equal("puck_04", items[0].id);
		Assert.True(items[0].got && items[0].display);
		Assert.False(items[17].display || items[17].got);
		List<LevelConfig> levels = data.GetLevelList();
		Assert.Equal(54, levels.Count);
		for (int i = 0; i < levels.Count; i++) {
			Assert.Equal(i + 1, levels[i].num);
		}
		Assert.Equal("level_17", levels[5].id);
		Assert.True(levels[0].unlocked);
		Assert.False(levels[1].unlocked);
		Assert.Equal("Scene_02_desktop", data.GetGroupMap("map_02").desktop);
		Assert.NotNull(data.GetGroupMap("map_01"));
		Assert.NotNull(data.GetGroupMap("map_03"));
	}

	[Fact] // Level progress after a reopen: LevelTests
	public void BoughtItemsSurviveAReopen()
	{
		new ConfigData().GotItem("puck_03");
		Assert.True(new ConfigData().HasItem("puck_03"));
	}

	[Fact]
	public void VersionThreeDatabaseGetsTheUpgrade()
	{
		new Db().Sql(
			"UPDATE DbInfo SET value=$p0;" +
			"UPDATE ItemShop SET price=$p1, got=$p2 WHERE id=$p3;" +
			"UPDATE LevelConfig SET reward=$p4, unlocked=$p2, stars=$p5 WHERE num=$p6;" +
			"DELETE FROM CashShop WHERE id=$p7;",
			"3", 7, "True", "puck_01", 1, 3, 2, "Cash_03");

		ConfigData.Model model = new ConfigData.Model();
		ItemShop item = model.SelectAll<ItemShop>().Find(i => i.id == "puck_01");
		Assert.Equal(1500, item.price);
		Assert.True(item.got);
		LevelConfig level = model.SelectAll<LevelConfig>()[1];
		Assert.Equal(500, level.reward);
		Assert.True(level.unlocked);
		Assert.Equal(3, level.stars);   // earned stars are kept
		Assert.Contains(model.SelectAll<CashShop>(), c => c.id == "Cash_03" && c.num == 30000);
		Assert.Equal("4", model.SelectAll<DbInfo>()[0].value);
	}
}
