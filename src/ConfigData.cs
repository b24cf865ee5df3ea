/*
 * Loads the game's configuration tables from a SQLite database once, when the singleton is built,
 * and serves them from memory: shop items, cash packs, daily rewards, groups and levels. Shop
 * items and groups are also indexed by id in dictionaries. Writes such as unlocking a level or
 * marking an item as owned change the cached object and then save that same object through the
 * shared Model, so the cache and the stored rows stay in step.
 */
using System.Collections.Generic;
using jalriNor;
using jalriNor.Cs;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Excel;


public class ConfigData : Singleton<ConfigData>
{

    /// <summary>
    /// Shared by every Model instance: NewGenerator creates it on first use and returns the same
    /// one afterwards.
    /// </summary>
    protected static Generator sGenerator;
	Model model ;
	List<CashShop> cashList ;
	List<DaliyReward> dailyList ;
	List<ItemShop> dartShopList ;
	/// <summary>
	/// Filled in the constructor from dartShopList; Dictionary.Add throws if two rows share an id.
	/// </summary>
	Dictionary<string, ItemShop> dartshopMap = new Dictionary<string, ItemShop>();
	List<GroupConfig> groupList;
	Dictionary<string, GroupConfig> groupMap = new Dictionary<string, GroupConfig>();
	List<LevelConfig> levelList;
	long day_minsec = 24 * 3600 * 1000;
    public ConfigData()
    {
		model = new Model();
		dartShopList = model.SelectAll<ItemShop>();
		foreach (var item in dartShopList) 
		{
			dartshopMap.Add(item.id,item);
		}

		cashList = model.SelectAll<CashShop>();
		dailyList = model.SelectAll<DaliyReward>();

		groupList = model.SelectAll<GroupConfig>();
		foreach (var item in groupList) 
		{
			groupMap.Add(item.id,item);
		}
		levelList = model.SelectAll<LevelConfig>();

    }
	void Start(){
		
	}


	void Update() {
		
	}
	public List<LevelConfig> GetLevelList() { return levelList; }
	public void PassLevel(LevelConfig config) {
		config.unlocked = true;
		model.Update(config);
	}
	internal Dictionary<string, ItemShop> GetDartShopMap() { return dartshopMap; }
	public GroupConfig GetGroupMap(string id) {
		GroupConfig d;
		// TryGetValue leaves d null for an unknown id, so callers receive null.
		groupMap.TryGetValue(id,out d);
		return d;
	}
	/// <summary>
	/// Sets got and display, then writes the same cached object back, so later HasItem calls and
	/// the stored row agree.
	/// </summary>
	public void GotItem(string id) {
		ItemShop d;
		dartshopMap.TryGetValue(id, out d);
		d.got = true;
		d.display = true;
		model.Update(d);
	}

	public bool HasItem(string id)
	{
		ItemShop d;
		dartshopMap.TryGetValue(id, out d);
		return d.got;
	}

	internal int GetItemPrice(string id)
	{
		ItemShop d;
		dartshopMap.TryGetValue(id, out d);
		return d.price;
	}

	public long GetSpecialLeftTime() {
	
		// Seconds left in a 24-hour window (86400 s) that starts at first_run_time, a string of
		// seconds. The result goes negative once the window has passed.
		return 24 * 3600 - (GetNowSecond() - long.Parse(GameContext.Instance.first_run_time));
	}

	public long GetNowSecond() {
		return (long)System.DateTime.Now.Subtract(System.DateTime.Parse("1970-1-1")).TotalSeconds;
	}

	private long GetNowMiliSecond() {
		return (long)System.DateTime.Now.Subtract(System.DateTime.Parse("1970-1-1")).TotalMilliseconds;
	}

	internal ItemShop GetItemById(string id)
	{
		ItemShop d;
		dartshopMap.TryGetValue(id, out d);
		return d;
	}

	public class Model : SqliteOrmModel
    {
        public Model()
        {

        }

        protected override string GetDbName()
        {
            return "test.db";
        }

        protected override Generator NewGenerator()
        {
            if (ConfigData.sGenerator == null)
            {
                ConfigData.sGenerator = new HockeyGenerator();
            }

            return ConfigData.sGenerator;
        }
    }

	internal List<CashShop> GetCashShopList()
	{
		return cashList;
	}

	internal List<DaliyReward> GetDailyList()
	{
		return dailyList;
	}

	internal List<ItemShop> GetDartShopList()
	{
		return dartShopList;
	}


	internal Model GetDataModel()
	{
		return model;
	}

	internal void DoNothing() {
	}


	internal void UpdateLevel(LevelConfig config) {
		model.Update(config);
	}
}
