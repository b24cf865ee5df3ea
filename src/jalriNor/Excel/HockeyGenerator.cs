/*
 * Seeds and maintains the game's SQLite configuration tables: CashShop, DaliyReward, ItemShop,
 * LevelConfig and GroupConfig. Afterwards it stamps DbInfo with a version number. Generate visits
 * the tables in a fixed order. A missing table is created and bulk-inserted through the IOrm. An
 * existing table, when the stored version is below GetVersion(), has the same rows re-applied
 * through raw SQL inside a begin/end transaction, each row inserted when absent and updated when
 * present. Some of those updates leave columns such as got, display, unlocked and stars untouched.
 * The version row is written last, so every table block in one call sees the same old version and
 * the next call skips all syncing.
 */
using UnityEngine;
using System.Collections.Generic;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Datas.Sqlites.YxSqlite;

namespace jalriNor.Excel
{
    /// <summary>
    /// All row data here is hard-coded, and each table's rows exist twice: once as C# object lists
    /// for freshly created tables and once as SQL literals for the upgrade path. Editing a value
    /// means editing both copies and raising GetVersion(). Otherwise new and upgraded databases end
    /// up with different contents. Any call that reaches an upgrade path needs the IOrm to be a
    /// YxSqliteOrmHelper, because that path casts to it to reach the raw SQL helper.
    /// </summary>
    public class HockeyGenerator : Generator
    {
        /// <summary>
        /// Returns null rather than a list of GenerateInfo, so any caller that enumerates the
        /// result has to check for null before looping over it.
        /// </summary>
        public override List<GenerateInfo> GetGenerateInfos()
        {
			return null;
        }

		/// <summary>
		/// The version number this generator writes and compares against. Generate reads the
		/// integer stored in DbInfo's first row and syncs existing tables when it is lower.
		/// Example: a stored "3" is below 4, so every existing table is re-synced and then "4" is
		/// stored. On the next call 4 &lt; 4 is false, and only the create-if-missing checks and
		/// the version write run. Because the method is virtual, an override moves both the
		/// threshold and the value written at the end.
		/// </summary>
		public virtual int GetVersion()
		{
			return 4;
		}

        /// <summary>
        /// Handles the five config tables one after another, then DbInfo, and each table is decided
        /// on its own. On a single call CashShop can be synced while DaliyReward is created fresh,
        /// if only DaliyReward was missing. Exceptions from int.Parse, the cast to
        /// YxSqliteOrmHelper or any SQL statement leave this method at once. In that case any table
        /// blocks still to come, and the version write, do not run.
        /// </summary>
        public override void Generate(IOrm sqliteHelper, List<GenerateInfo> generateInfos)
        {
            // A missing table takes the fresh path. The sync branch below is an else-if, so a
            // table created here is not synced again in the same call; its rows come only from the
            // object list.
            if(!sqliteHelper.IsTableExist<CashShop>())
            {
                sqliteHelper.CreateTable<CashShop>();
                // Six cash packs with num and price both rising: num goes 5000, 13000, 30000,
                // 65000, 170000 and 350000 against prices 1.99, 4.99, 9.99, 19.99, 49.99 and
                // 99.99. Example: Cash_03 pairs 30000 with 9.99, and its icon is Cash_3, the id's
                // number without the leading zero.
                List<CashShop> datas = new List<CashShop>{new CashShop(){id="Cash_01",icon="Cash_1",introduction="A Few Cash",num=5000,price=1.99f},new CashShop(){id="Cash_02",icon="Cash_2",introduction="Some Cash",num=13000,price=4.99f},new CashShop(){id="Cash_03",icon="Cash_3",introduction="Many Cash",num=30000,price=9.99f},new CashShop(){id="Cash_04",icon="Cash_4",introduction="Small Pile of Cash",num=65000,price=19.99f},new CashShop(){id="Cash_05",icon="Cash_5",introduction="Large Pile of Cash",num=170000,price=49.99f},new CashShop(){id="Cash_06",icon="Cash_6",introduction="Piles of Cash",num=350000,price=99.99f}};
                // Inserts all six rows through the ORM in one call, with the row type passed
                // explicitly next to the list. This runs only right after CreateTable, so the rows
                // cannot already be present.
                sqliteHelper.BulkInsert(datas,typeof(CashShop));
            }
            else if (!sqliteHelper.IsTableExist<DbInfo>() || int.Parse(sqliteHelper.SelectAll<DbInfo>()[0].value) < GetVersion())
            {
				// Reached when CashShop exists and either DbInfo is missing or the integer in
				// DbInfo's first row is below GetVersion(). The || short-circuits, so SelectAll
				// runs only when DbInfo exists. That read takes row [0] whatever its key, so it
				// relies on DbInfo holding at least one row whose value parses as an int;
				// otherwise the indexer or int.Parse throws. The cast requires the IOrm to be a
				// YxSqliteOrmHelper, else an InvalidCastException is thrown.
				var yxSqliteHelper = ((YxSqliteOrmHelper)sqliteHelper).sqliteHelper;
				// In SQLite, BEGIN opens one transaction for the six writes that follow. The
				// matching END after the last block is SQLite's synonym for COMMIT, so the cash
				// rows are committed together.
				yxSqliteHelper.ExecuteNonQuery("begin");
				// SELECT EXISTS always returns exactly one row with one integer cell: 1 when a row
				// with this id exists and 0 when none does. The cell is unboxed straight to long,
				// so the helper must hand it back as an Int64, or the cast throws.
				var queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM CashShop WHERE id='Cash_01')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// Absent row: REPLACE INTO writes all five columns. Since no row with this id
					// is stored, it acts as a plain insert of the same values the fresh path uses.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO CashShop(id, icon, introduction, num, price) VALUES ('Cash_01', 'Cash_1', 'A Few Cash', 5000, 1.99)");
				} else {
					// Present row: every column is overwritten with the literals, so any other
					// value stored for Cash_01 is replaced. id is set to the value it is matched
					// on, so the key itself does not move.
					yxSqliteHelper.ExecuteQuery("UPDATE CashShop SET id='Cash_01', icon='Cash_1', introduction='A Few Cash', num=5000, price=1.99 WHERE id='Cash_01'");
				}
				// The same check-then-write pattern repeats for each remaining pack. queryResult
				// is reused for every check, and each block reads only the result of its own
				// EXISTS query.
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM CashShop WHERE id='Cash_02')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO CashShop(id, icon, introduction, num, price) VALUES ('Cash_02', 'Cash_2', 'Some Cash', 13000, 4.99)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE CashShop SET id='Cash_02', icon='Cash_2', introduction='Some Cash', num=13000, price=4.99 WHERE id='Cash_02'");
				}
				// Cash_03 is the middle pack: 30000 for 9.99, matching the third entry of the
				// fresh list so that fresh and upgraded databases agree.
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM CashShop WHERE id='Cash_03')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO CashShop(id, icon, introduction, num, price) VALUES ('Cash_03', 'Cash_3', 'Many Cash', 30000, 9.99)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE CashShop SET id='Cash_03', icon='Cash_3', introduction='Many Cash', num=30000, price=9.99 WHERE id='Cash_03'");
				}
				// Cash_04 starts the three larger packs, whose introductions are Small Pile, Large
				// Pile and Piles of Cash. Both branches write the same values, so the result does
				// not depend on which branch runs.
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM CashShop WHERE id='Cash_04')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO CashShop(id, icon, introduction, num, price) VALUES ('Cash_04', 'Cash_4', 'Small Pile of Cash', 65000, 19.99)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE CashShop SET id='Cash_04', icon='Cash_4', introduction='Small Pile of Cash', num=65000, price=19.99 WHERE id='Cash_04'");
				}
				// Cash_05 holds 170000 for 49.99. If the UPDATE branch runs and the stored row
				// already matches, SQLite still rewrites it; the outcome is the same row.
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM CashShop WHERE id='Cash_05')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO CashShop(id, icon, introduction, num, price) VALUES ('Cash_05', 'Cash_5', 'Large Pile of Cash', 170000, 49.99)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE CashShop SET id='Cash_05', icon='Cash_5', introduction='Large Pile of Cash', num=170000, price=49.99 WHERE id='Cash_05'");
				}
				// Cash_06, 350000 for 99.99, closes the set. Adding a seventh pack needs a block
				// here, an entry in the fresh list and a higher GetVersion(), or existing
				// databases never enter this branch.
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM CashShop WHERE id='Cash_06')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO CashShop(id, icon, introduction, num, price) VALUES ('Cash_06', 'Cash_6', 'Piles of Cash', 350000, 99.99)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE CashShop SET id='Cash_06', icon='Cash_6', introduction='Piles of Cash', num=350000, price=99.99 WHERE id='Cash_06'");
				}
				// Commits the CashShop writes. It has to follow the last block, since any
				// statement placed after it runs outside this transaction.
				yxSqliteHelper.ExecuteNonQuery("end");
            }

            // DaliyReward is handled the same way, independently of what happened to CashShop
            // above. Creating CashShop in this call does not stop DaliyReward from being synced,
            // and the reverse holds too.
            if(!sqliteHelper.IsTableExist<DaliyReward>())
            {
                sqliteHelper.CreateTable<DaliyReward>();
                // Seven day rows, Day_01 to Day_07, each starting with last_got_day 0. reward_id
                // is either 'cash' or an id that also appears in the ItemShop list: paddle_01 on
                // day 2 and map_02 on day 7. The cash amounts on days 1 and 3 to 6 climb 1000,
                // 2000, 3000, 4000 and 5000.
                List<DaliyReward> datas = new List<DaliyReward>{new DaliyReward(){id="Day_01",reward_id="cash",reward_num=1000,last_got_day=0},new DaliyReward(){id="Day_02",reward_id="paddle_01",reward_num=3000,last_got_day=0},new DaliyReward(){id="Day_03",reward_id="cash",reward_num=2000,last_got_day=0},new DaliyReward(){id="Day_04",reward_id="cash",reward_num=3000,last_got_day=0},new DaliyReward(){id="Day_05",reward_id="cash",reward_num=4000,last_got_day=0},new DaliyReward(){id="Day_06",reward_id="cash",reward_num=5000,last_got_day=0},new DaliyReward(){id="Day_07",reward_id="map_02",reward_num=10000,last_got_day=0}};
                // Runs only right after the table is created, so these seven rows are never
                // inserted twice by this path.
                sqliteHelper.BulkInsert(datas,typeof(DaliyReward));
            }
            else if (!sqliteHelper.IsTableExist<DbInfo>() || int.Parse(sqliteHelper.SelectAll<DbInfo>()[0].value) < GetVersion())
            {
				// Same entry condition and cast as the CashShop sync. DbInfo still holds the old
				// version here, because the new value is written only at the end of Generate, so
				// this branch is taken whenever the CashShop sync was.
				var yxSqliteHelper = ((YxSqliteOrmHelper)sqliteHelper).sqliteHelper;
				// Opens a separate transaction for the seven day rows. The CashShop transaction
				// has already been ended, so the two are committed independently.
				yxSqliteHelper.ExecuteNonQuery("begin");
				// The day ids are matched exactly as text, so 'Day_01' is a different row from
				// 'Day_1' or 'day_01'.
				var queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM DaliyReward WHERE id='Day_01')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// Absent row: writes all four columns, with last_got_day starting at 0, the
					// same as in the fresh list.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO DaliyReward(id, reward_id, reward_num, last_got_day) VALUES ('Day_01', 'cash', 1000, 0)");
				} else {
					// Unlike the LevelConfig updates further down, this UPDATE includes
					// last_got_day and sets it to 0. So whenever the sync runs, every existing day
					// row has its stored last_got_day value reset.
					yxSqliteHelper.ExecuteQuery("UPDATE DaliyReward SET id='Day_01', reward_id='cash', reward_num=1000, last_got_day=0 WHERE id='Day_01'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM DaliyReward WHERE id='Day_02')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// Day_02 pays out the item id paddle_01 with reward_num 3000 rather than cash.
					// paddle_01 is also an ItemShop id, so both tables refer to the same item.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO DaliyReward(id, reward_id, reward_num, last_got_day) VALUES ('Day_02', 'paddle_01', 3000, 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE DaliyReward SET id='Day_02', reward_id='paddle_01', reward_num=3000, last_got_day=0 WHERE id='Day_02'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM DaliyReward WHERE id='Day_03')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// Day_03 returns to cash at 2000. From here through Day_06 each day adds 1000
					// to the previous cash amount.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO DaliyReward(id, reward_id, reward_num, last_got_day) VALUES ('Day_03', 'cash', 2000, 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE DaliyReward SET id='Day_03', reward_id='cash', reward_num=2000, last_got_day=0 WHERE id='Day_03'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM DaliyReward WHERE id='Day_04')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// Day_04 gives 3000 cash. As in every block here, the UPDATE branch also
					// writes last_got_day=0.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO DaliyReward(id, reward_id, reward_num, last_got_day) VALUES ('Day_04', 'cash', 3000, 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE DaliyReward SET id='Day_04', reward_id='cash', reward_num=3000, last_got_day=0 WHERE id='Day_04'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM DaliyReward WHERE id='Day_05')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// Day_05 gives 4000 cash, and the insert branch uses the same values as the
					// fifth entry in the fresh list.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO DaliyReward(id, reward_id, reward_num, last_got_day) VALUES ('Day_05', 'cash', 4000, 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE DaliyReward SET id='Day_05', reward_id='cash', reward_num=4000, last_got_day=0 WHERE id='Day_05'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM DaliyReward WHERE id='Day_06')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// Day_06 gives 5000, the last and largest of the cash rewards in this table.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO DaliyReward(id, reward_id, reward_num, last_got_day) VALUES ('Day_06', 'cash', 5000, 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE DaliyReward SET id='Day_06', reward_id='cash', reward_num=5000, last_got_day=0 WHERE id='Day_06'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM DaliyReward WHERE id='Day_07')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// Day_07 rewards map_02 with reward_num 10000, the largest reward_num among
					// the seven rows. map_02 is also an ItemShop and GroupConfig id.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO DaliyReward(id, reward_id, reward_num, last_got_day) VALUES ('Day_07', 'map_02', 10000, 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE DaliyReward SET id='Day_07', reward_id='map_02', reward_num=10000, last_got_day=0 WHERE id='Day_07'");
				}
				// Commits the day-reward writes. The next table block again checks DbInfo on its
				// own.
				yxSqliteHelper.ExecuteNonQuery("end");
            }

            // ItemShop takes the same create-or-sync route. Its updates differ from the other
            // tables in which columns they are allowed to change.
            if(!sqliteHelper.IsTableExist<ItemShop>())
            {
                sqliteHelper.CreateTable<ItemShop>();
                // 29 items: 11 pucks, 15 paddles and 3 maps, not listed in id-number order. The
                // six rows with got=true are puck_04, paddle_10, paddle_11 and all three maps, and
                // each has price 0. paddle_01 is the only row with display=false.
                List<ItemShop> datas = new List<ItemShop>{new ItemShop(){id="puck_04",pic_name="Scene_Glow_puck_04",price=0,display=true,got=true},new ItemShop(){id="puck_01",pic_name="Scene_Glow_puck_01",price=1500,display=true,got=false},new ItemShop(){id="puck_02",pic_name="Scene_Glow_puck_02",price=1500,display=true,got=false},new ItemShop(){id="puck_03",pic_name="Scene_Glow_puck_03",price=1500,display=true,got=false},new ItemShop(){id="puck_05",pic_name="Scene_Glow_puck_05",price=3000,display=true,got=false},new ItemShop(){id="puck_08",pic_name="Scene_Glow_puck_08",price=3000,display=true,got=false},new ItemShop(){id="puck_09",pic_name="Scene_Glow_puck_09",price=3000,display=true,got=false},new ItemShop(){id="puck_06",pic_name="Scene_Glow_puck_06",price=5000,display=true,got=false},new ItemShop(){id="puck_07",pic_name="Scene_Glow_puck_07",price=5000,display=true,got=false},new ItemShop(){id="puck_10",pic_name="Scene_Glow_puck_10",price=6500,display=true,got=false},new ItemShop(){id="puck_11",pic_name="Scene_Glow_puck_11",price=12000,display=true,got=false},new ItemShop(){id="paddle_10",pic_name="Scene_01_handle_v6",price=0,display=true,got=true},new ItemShop(){id="paddle_11",pic_name="Scene_01_handle_v7",price=0,display=true,got=true},new ItemShop(){id="paddle_12",pic_name="Scene_01_handle_v8",price=3000,display=true,got=false},new ItemShop(){id="paddle_13",pic_name="Scene_01_handle_v9",price=3000,display=true,got=false},new ItemShop(){id="paddle_14",pic_name="Scene_01_handle_v10",price=3000,display=true,got=false},new ItemShop(){id="paddle_15",pic_name="Scene_01_handle_v11",price=3000,display=true,got=false},new ItemShop(){id="paddle_01",pic_name="Scene_01_handle_v1",price=4000,display=false,got=false},new ItemShop(){id="paddle_02",pic_name="Scene_01_handle_v2",price=4000,display=true,got=false},new ItemShop(){id="paddle_03",pic_name="Scene_01_handle_v3",price=4000,display=true,got=false},new ItemShop(){id="paddle_04",pic_name="Scene_01_handle_v4",price=8000,display=true,got=false},new ItemShop(){id="paddle_05",pic_name="Scene_01_handle_v5",price=4000,display=true,got=false},new ItemShop(){id="paddle_07",pic_name="Scene_02_handle_v2",price=4000,display=true,got=false},new ItemShop(){id="paddle_08",pic_name="Scene_02_handle_v3",price=4000,display=true,got=false},new ItemShop(){id="paddle_06",pic_name="Scene_02_handle_v1",price=5000,display=true,got=false},new ItemShop(){id="paddle_09",pic_name="Scene_02_handle_v4",price=9000,display=true,got=false},new ItemShop(){id="map_01",pic_name="map_1",price=0,display=true,got=true},new ItemShop(){id="map_03",pic_name="map_3",price=0,display=true,got=true},new ItemShop(){id="map_02",pic_name="map_2",price=0,display=true,got=true}};
                // Bulk-inserts the 29 items through the ORM right after the table is created.
                // Existing ItemShop tables never reach this line.
                sqliteHelper.BulkInsert(datas,typeof(ItemShop));
            }
            else if (!sqliteHelper.IsTableExist<DbInfo>() || int.Parse(sqliteHelper.SelectAll<DbInfo>()[0].value) < GetVersion())
            {
				// Same entry condition and cast as the blocks above. All 29 item writes below
				// share one transaction.
				var yxSqliteHelper = ((YxSqliteOrmHelper)sqliteHelper).sqliteHelper;
				yxSqliteHelper.ExecuteNonQuery("begin");
				// Items are processed in the same order as the fresh list, starting with puck_04,
				// so a database upgraded from scratch inserts rows in the same sequence.
				var queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='puck_04')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// In the insert branch, display and got are written as the text 'True' or
					// 'False'. puck_04 is inserted free and already got.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('puck_04', 'Scene_Glow_puck_04', 0, 'True', 'True')");
				} else {
					// The update sets only pic_name and price, and the id it matches. display and
					// got are left out of the SET list, so an item the database marks as got stays
					// got and its stored display flag is kept. Example: an existing puck_01 row
					// keeps its got value while its price is set to 1500.
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='puck_04', pic_name='Scene_Glow_puck_04', price=0 WHERE id='puck_04'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='puck_01')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// puck_01 to puck_03 are the cheapest paid pucks at 1500 each, inserted
					// visible but not got.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('puck_01', 'Scene_Glow_puck_01', 1500, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='puck_01', pic_name='Scene_Glow_puck_01', price=1500 WHERE id='puck_01'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='puck_02')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('puck_02', 'Scene_Glow_puck_02', 1500, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='puck_02', pic_name='Scene_Glow_puck_02', price=1500 WHERE id='puck_02'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='puck_03')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// puck_03 closes the 1500 tier. A price edit here reaches existing rows
					// through the UPDATE branch, as long as the version check lets the sync run.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('puck_03', 'Scene_Glow_puck_03', 1500, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='puck_03', pic_name='Scene_Glow_puck_03', price=1500 WHERE id='puck_03'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='puck_05')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// puck_05 opens the 3000 tier, shared with puck_08 and puck_09.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('puck_05', 'Scene_Glow_puck_05', 3000, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='puck_05', pic_name='Scene_Glow_puck_05', price=3000 WHERE id='puck_05'");
				}
				// Ids are not processed in numeric order: puck_08 and puck_09 come before puck_06
				// and puck_07, following the fresh list.
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='puck_08')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('puck_08', 'Scene_Glow_puck_08', 3000, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='puck_08', pic_name='Scene_Glow_puck_08', price=3000 WHERE id='puck_08'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='puck_09')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('puck_09', 'Scene_Glow_puck_09', 3000, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='puck_09', pic_name='Scene_Glow_puck_09', price=3000 WHERE id='puck_09'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='puck_06')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// puck_06 and puck_07 cost 5000 each, above the 3000 tier.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('puck_06', 'Scene_Glow_puck_06', 5000, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='puck_06', pic_name='Scene_Glow_puck_06', price=5000 WHERE id='puck_06'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='puck_07')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('puck_07', 'Scene_Glow_puck_07', 5000, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='puck_07', pic_name='Scene_Glow_puck_07', price=5000 WHERE id='puck_07'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='puck_10')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// puck_10 costs 6500 and puck_11 below costs 12000, the highest price in the
					// item list.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('puck_10', 'Scene_Glow_puck_10', 6500, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='puck_10', pic_name='Scene_Glow_puck_10', price=6500 WHERE id='puck_10'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='puck_11')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('puck_11', 'Scene_Glow_puck_11', 12000, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='puck_11', pic_name='Scene_Glow_puck_11', price=12000 WHERE id='puck_11'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='paddle_10')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// The paddles start with paddle_10 and paddle_11, inserted free and got
					// ('True', 'True'). If they already exist, only their image name and the price
					// 0 are written.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('paddle_10', 'Scene_01_handle_v6', 0, 'True', 'True')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='paddle_10', pic_name='Scene_01_handle_v6', price=0 WHERE id='paddle_10'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='paddle_11')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('paddle_11', 'Scene_01_handle_v7', 0, 'True', 'True')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='paddle_11', pic_name='Scene_01_handle_v7', price=0 WHERE id='paddle_11'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='paddle_12')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// paddle_12 to paddle_15 cost 3000 each. Their pic_name values continue the
					// Scene_01_handle numbering from v8 to v11.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('paddle_12', 'Scene_01_handle_v8', 3000, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='paddle_12', pic_name='Scene_01_handle_v8', price=3000 WHERE id='paddle_12'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='paddle_13')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('paddle_13', 'Scene_01_handle_v9', 3000, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='paddle_13', pic_name='Scene_01_handle_v9', price=3000 WHERE id='paddle_13'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='paddle_14')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('paddle_14', 'Scene_01_handle_v10', 3000, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='paddle_14', pic_name='Scene_01_handle_v10', price=3000 WHERE id='paddle_14'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='paddle_15')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('paddle_15', 'Scene_01_handle_v11', 3000, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='paddle_15', pic_name='Scene_01_handle_v11', price=3000 WHERE id='paddle_15'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='paddle_01')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// paddle_01 is the one row inserted with display 'False'. If the row already
					// exists, the update does not touch display, so whatever display value it
					// holds stays.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('paddle_01', 'Scene_01_handle_v1', 4000, 'False', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='paddle_01', pic_name='Scene_01_handle_v1', price=4000 WHERE id='paddle_01'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='paddle_02')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// paddle_02 and paddle_03 cost 4000, and their pic_name follows the id number:
					// paddle_02 uses Scene_01_handle_v2.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('paddle_02', 'Scene_01_handle_v2', 4000, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='paddle_02', pic_name='Scene_01_handle_v2', price=4000 WHERE id='paddle_02'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='paddle_03')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('paddle_03', 'Scene_01_handle_v3', 4000, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='paddle_03', pic_name='Scene_01_handle_v3', price=4000 WHERE id='paddle_03'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='paddle_04')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// paddle_04 costs 8000, twice the 4000 of the paddles around it. Because price
					// is in the SET list, that value also reaches existing rows.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('paddle_04', 'Scene_01_handle_v4', 8000, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='paddle_04', pic_name='Scene_01_handle_v4', price=8000 WHERE id='paddle_04'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='paddle_05')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// paddle_05 completes the Scene_01_handle_v1 to v5 images used by paddle_01 to
					// paddle_05.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('paddle_05', 'Scene_01_handle_v5', 4000, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='paddle_05', pic_name='Scene_01_handle_v5', price=4000 WHERE id='paddle_05'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='paddle_07')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// paddle_07 and paddle_08 use Scene_02_handle_v2 and v3 at 4000. paddle_06,
					// with Scene_02_handle_v1, is handled after them.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('paddle_07', 'Scene_02_handle_v2', 4000, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='paddle_07', pic_name='Scene_02_handle_v2', price=4000 WHERE id='paddle_07'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='paddle_08')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('paddle_08', 'Scene_02_handle_v3', 4000, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='paddle_08', pic_name='Scene_02_handle_v3', price=4000 WHERE id='paddle_08'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='paddle_06')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// paddle_06 costs 5000 and uses the first Scene_02 handle image, even though
					// it is processed after paddle_07 and paddle_08.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('paddle_06', 'Scene_02_handle_v1', 5000, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='paddle_06', pic_name='Scene_02_handle_v1', price=5000 WHERE id='paddle_06'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='paddle_09')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// paddle_09 at 9000 is the most expensive paddle. It uses Scene_02_handle_v4,
					// the last Scene_02 handle image here.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('paddle_09', 'Scene_02_handle_v4', 9000, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='paddle_09', pic_name='Scene_02_handle_v4', price=9000 WHERE id='paddle_09'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='map_01')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// The map rows are free. The insert branch marks map_01 as got, and its
					// pic_name follows map_0N to map_N.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('map_01', 'map_1', 0, 'True', 'True')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='map_01', pic_name='map_1', price=0 WHERE id='map_01'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='map_03')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// map_03 is processed before map_02, in the same order as the fresh list. As
					// with every item, only pic_name and price change on update.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('map_03', 'map_3', 0, 'True', 'True')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='map_03', pic_name='map_3', price=0 WHERE id='map_03'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM ItemShop WHERE id='map_02')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// map_02 is processed last among the maps. If it exists, the update writes
					// only pic_name and price 0, leaving its got and display values as stored.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO ItemShop(id, pic_name, price, display, got) VALUES ('map_02', 'map_2', 0, 'True', 'False')");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE ItemShop SET id='map_02', pic_name='map_2', price=0 WHERE id='map_02'");
				}
				// Commits all 29 item writes together.
				yxSqliteHelper.ExecuteNonQuery("end");
            }

            // LevelConfig goes through the same create-or-sync route. Its sync keeps unlocked and
            // stars for rows that already exist.
            if(!sqliteHelper.IsTableExist<LevelConfig>())
            {
                sqliteHelper.CreateTable<LevelConfig>();
                // 54 levels with num running from 1 to 54 in list order. The first four share id
                // 'level_x' and obstacle 'a'. The rest carry ids level_1 to level_50 in a shuffled
                // order, for example num 6 is level_17. Only num 1 starts unlocked, and every row
                // has stars 0, extr_reward 200 and reward 500. full_score is 3 for num 1 to 10, 5
                // for 11 to 39 and 7 for 40 to 54.
                List<LevelConfig> datas = new List<LevelConfig>{new LevelConfig(){id="level_x",num=1,full_score=3,aiLevel=0,border="Border_01",obstacle="a",extr_reward=200,reward=500,unlocked=true,stars=0},new LevelConfig(){id="level_x",num=2,full_score=3,aiLevel=0,border="Border_02",obstacle="a",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_x",num=3,full_score=3,aiLevel=0,border="Border_03",obstacle="a",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_x",num=4,full_score=3,aiLevel=0,border="Border_04",obstacle="a",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_1",num=5,full_score=3,aiLevel=0,border="Border_01",obstacle="Obstacle_1_1",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_17",num=6,full_score=3,aiLevel=0,border="Border_02",obstacle="Obstacle_2_1",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_27",num=7,full_score=3,aiLevel=1,border="Border_03",obstacle="Obstacle_3_1",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_39",num=8,full_score=3,aiLevel=1,border="Border_04",obstacle="Obstacle_4_1",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_18",num=9,full_score=3,aiLevel=1,border="Border_02",obstacle="Obstacle_2_2",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_2",num=10,full_score=3,aiLevel=1,border="Border_01",obstacle="Obstacle_1_2",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_28",num=11,full_score=5,aiLevel=1,border="Border_03",obstacle="Obstacle_3_2",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_40",num=12,full_score=5,aiLevel=1,border="Border_04",obstacle="Obstacle_4_2",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_29",num=13,full_score=5,aiLevel=1,border="Border_03",obstacle="Obstacle_3_3",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_19",num=14,full_score=5,aiLevel=1,border="Border_02",obstacle="Obstacle_2_3",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_3",num=15,full_score=5,aiLevel=1,border="Border_01",obstacle="Obstacle_1_3",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_4",num=16,full_score=5,aiLevel=1,border="Border_01",obstacle="Obstacle_1_4",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_20",num=17,full_score=5,aiLevel=2,border="Border_02",obstacle="Obstacle_2_4",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_30",num=18,full_score=5,aiLevel=2,border="Border_03",obstacle="Obstacle_3_4",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_41",num=19,full_score=5,aiLevel=2,border="Border_04",obstacle="Obstacle_4_3",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_5",num=20,full_score=5,aiLevel=2,border="Border_01",obstacle="Obstacle_1_5",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_9",num=21,full_score=5,aiLevel=2,border="Border_01",obstacle="Obstacle_1_9",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_21",num=22,full_score=5,aiLevel=2,border="Border_02",obstacle="Obstacle_2_5",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_31",num=23,full_score=5,aiLevel=2,border="Border_03",obstacle="Obstacle_3_5",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_42",num=24,full_score=5,aiLevel=2,border="Border_04",obstacle="Obstacle_4_4",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_11",num=25,full_score=5,aiLevel=2,border="Border_01",obstacle="Obstacle_1_11",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_10",num=26,full_score=5,aiLevel=2,border="Border_01",obstacle="Obstacle_1_10",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_22",num=27,full_score=5,aiLevel=2,border="Border_02",obstacle="Obstacle_2_6",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_43",num=28,full_score=5,aiLevel=2,border="Border_04",obstacle="Obstacle_4_5",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_32",num=29,full_score=5,aiLevel=2,border="Border_03",obstacle="Obstacle_3_6",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_44",num=30,full_score=5,aiLevel=3,border="Border_04",obstacle="Obstacle_4_6",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_6",num=31,full_score=5,aiLevel=3,border="Border_01",obstacle="Obstacle_1_6",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_7",num=32,full_score=5,aiLevel=3,border="Border_01",obstacle="Obstacle_1_7",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_23",num=33,full_score=5,aiLevel=3,border="Border_02",obstacle="Obstacle_2_7",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_33",num=34,full_score=5,aiLevel=3,border="Border_03",obstacle="Obstacle_3_7",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_12",num=35,full_score=5,aiLevel=3,border="Border_01",obstacle="Obstacle_1_12",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_45",num=36,full_score=5,aiLevel=3,border="Border_04",obstacle="Obstacle_4_7",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_34",num=37,full_score=5,aiLevel=3,border="Border_03",obstacle="Obstacle_3_8",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_8",num=38,full_score=5,aiLevel=3,border="Border_01",obstacle="Obstacle_1_8",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_13",num=39,full_score=5,aiLevel=3,border="Border_01",obstacle="Obstacle_1_13",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_24",num=40,full_score=7,aiLevel=3,border="Border_02",obstacle="Obstacle_2_8",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_35",num=41,full_score=7,aiLevel=3,border="Border_03",obstacle="Obstacle_3_9",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_46",num=42,full_score=7,aiLevel=4,border="Border_04",obstacle="Obstacle_4_8",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_36",num=43,full_score=7,aiLevel=4,border="Border_03",obstacle="Obstacle_3_10",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_47",num=44,full_score=7,aiLevel=4,border="Border_04",obstacle="Obstacle_4_9",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_14",num=45,full_score=7,aiLevel=4,border="Border_01",obstacle="Obstacle_1_14",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_48",num=46,full_score=7,aiLevel=4,border="Border_04",obstacle="Obstacle_4_10",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_25",num=47,full_score=7,aiLevel=4,border="Border_02",obstacle="Obstacle_2_9",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_37",num=48,full_score=7,aiLevel=4,border="Border_03",obstacle="Obstacle_3_11",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_49",num=49,full_score=7,aiLevel=4,border="Border_04",obstacle="Obstacle_4_11",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_15",num=50,full_score=7,aiLevel=4,border="Border_01",obstacle="Obstacle_1_15",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_38",num=51,full_score=7,aiLevel=4,border="Border_03",obstacle="Obstacle_3_12",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_16",num=52,full_score=7,aiLevel=4,border="Border_01",obstacle="Obstacle_1_16",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_26",num=53,full_score=7,aiLevel=4,border="Border_02",obstacle="Obstacle_2_10",extr_reward=200,reward=500,unlocked=false,stars=0},new LevelConfig(){id="level_50",num=54,full_score=7,aiLevel=4,border="Border_04",obstacle="Obstacle_4_12",extr_reward=200,reward=500,unlocked=false,stars=0}};
                // Bulk-inserts all 54 levels right after the table is created, including the four
                // rows that share id 'level_x'.
                sqliteHelper.BulkInsert(datas,typeof(LevelConfig));
            }
            else if (!sqliteHelper.IsTableExist<DbInfo>() || int.Parse(sqliteHelper.SelectAll<DbInfo>()[0].value) < GetVersion())
            {
				// Same entry condition and cast as before. The 54 level writes below run inside
				// one transaction.
				var yxSqliteHelper = ((YxSqliteOrmHelper)sqliteHelper).sqliteHelper;
				yxSqliteHelper.ExecuteNonQuery("begin");
				// The first four rows share id 'level_x', so this check and its UPDATE filter on
				// id AND num. Matching on id alone would find all four rows at once, and the
				// UPDATE would rewrite all four with num 1's values.
				var queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_x' AND num=1)");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// The insert branch writes unlocked 'True' only for num 1. Every other level
					// is inserted locked with 0 stars.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_x', 1, 3, 0, 'Border_01', 'a', 200, 500, 'True', 0)");
				} else {
					// unlocked and stars are left out of the SET list, so a player's unlocked
					// levels and earned stars are kept.
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_x', num=1, full_score=3, aiLevel=0, border='Border_01', obstacle='a', extr_reward=200, reward=500 WHERE id='level_x' AND num=1");
				}
				// num 2 uses Border_02. The four level_x rows take Border_01 to Border_04 in turn,
				// with obstacle 'a' on each.
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_x' AND num=2)");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_x', 2, 3, 0, 'Border_02', 'a', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_x', num=2, full_score=3, aiLevel=0, border='Border_02', obstacle='a', extr_reward=200, reward=500 WHERE id='level_x' AND num=2");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_x' AND num=3)");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_x', 3, 3, 0, 'Border_03', 'a', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_x', num=3, full_score=3, aiLevel=0, border='Border_03', obstacle='a', extr_reward=200, reward=500 WHERE id='level_x' AND num=3");
				}
				// num 4 is the last row matched by id AND num. From the next block on, each id is
				// unique.
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_x' AND num=4)");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_x', 4, 3, 0, 'Border_04', 'a', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_x', num=4, full_score=3, aiLevel=0, border='Border_04', obstacle='a', extr_reward=200, reward=500 WHERE id='level_x' AND num=4");
				}
				// From here each row has its own id, so the check and the update match on id only.
				// Border and obstacle follow the id: level_1 to 16 use Border_01 with
				// Obstacle_1_n, where n is the id number. level_17 to 26 use Border_02 with
				// Obstacle_2_(id−16), level_27 to 38 use Border_03 with Obstacle_3_(id−26), and
				// level_39 to 50 use Border_04 with Obstacle_4_(id−38). Example: level_44 gives
				// Border_04 and Obstacle_4_6.
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_1')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_1', 5, 3, 0, 'Border_01', 'Obstacle_1_1', 200, 500, 'False', 0)");
				} else {
					// The UPDATE also writes num. Changing a level's num here therefore changes it
					// in existing databases too, while its unlocked and stars values stay with the
					// id.
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_1', num=5, full_score=3, aiLevel=0, border='Border_01', obstacle='Obstacle_1_1', extr_reward=200, reward=500 WHERE id='level_1'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_17')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_17', 6, 3, 0, 'Border_02', 'Obstacle_2_1', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_17', num=6, full_score=3, aiLevel=0, border='Border_02', obstacle='Obstacle_2_1', extr_reward=200, reward=500 WHERE id='level_17'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_27')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// aiLevel steps from 0 to 1 at num 7 (level_27). It rises 0, 1, 2, 3, 4 over
					// num 1 to 6, 7 to 16, 17 to 29, 30 to 41 and 42 to 54.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_27', 7, 3, 1, 'Border_03', 'Obstacle_3_1', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_27', num=7, full_score=3, aiLevel=1, border='Border_03', obstacle='Obstacle_3_1', extr_reward=200, reward=500 WHERE id='level_27'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_39')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_39', 8, 3, 1, 'Border_04', 'Obstacle_4_1', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_39', num=8, full_score=3, aiLevel=1, border='Border_04', obstacle='Obstacle_4_1', extr_reward=200, reward=500 WHERE id='level_39'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_18')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_18', 9, 3, 1, 'Border_02', 'Obstacle_2_2', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_18', num=9, full_score=3, aiLevel=1, border='Border_02', obstacle='Obstacle_2_2', extr_reward=200, reward=500 WHERE id='level_18'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_2')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_2', 10, 3, 1, 'Border_01', 'Obstacle_1_2', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_2', num=10, full_score=3, aiLevel=1, border='Border_01', obstacle='Obstacle_1_2', extr_reward=200, reward=500 WHERE id='level_2'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_28')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// full_score steps from 3 to 5 at num 11 (level_28) and stays 5 through num
					// 39.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_28', 11, 5, 1, 'Border_03', 'Obstacle_3_2', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_28', num=11, full_score=5, aiLevel=1, border='Border_03', obstacle='Obstacle_3_2', extr_reward=200, reward=500 WHERE id='level_28'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_40')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_40', 12, 5, 1, 'Border_04', 'Obstacle_4_2', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_40', num=12, full_score=5, aiLevel=1, border='Border_04', obstacle='Obstacle_4_2', extr_reward=200, reward=500 WHERE id='level_40'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_29')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_29', 13, 5, 1, 'Border_03', 'Obstacle_3_3', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_29', num=13, full_score=5, aiLevel=1, border='Border_03', obstacle='Obstacle_3_3', extr_reward=200, reward=500 WHERE id='level_29'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_19')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_19', 14, 5, 1, 'Border_02', 'Obstacle_2_3', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_19', num=14, full_score=5, aiLevel=1, border='Border_02', obstacle='Obstacle_2_3', extr_reward=200, reward=500 WHERE id='level_19'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_3')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_3', 15, 5, 1, 'Border_01', 'Obstacle_1_3', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_3', num=15, full_score=5, aiLevel=1, border='Border_01', obstacle='Obstacle_1_3', extr_reward=200, reward=500 WHERE id='level_3'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_4')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_4', 16, 5, 1, 'Border_01', 'Obstacle_1_4', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_4', num=16, full_score=5, aiLevel=1, border='Border_01', obstacle='Obstacle_1_4', extr_reward=200, reward=500 WHERE id='level_4'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_20')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// aiLevel reaches 2 at num 17 (level_20). level_20 is the fourth Border_02
					// level, so its obstacle is Obstacle_2_4.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_20', 17, 5, 2, 'Border_02', 'Obstacle_2_4', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_20', num=17, full_score=5, aiLevel=2, border='Border_02', obstacle='Obstacle_2_4', extr_reward=200, reward=500 WHERE id='level_20'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_30')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_30', 18, 5, 2, 'Border_03', 'Obstacle_3_4', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_30', num=18, full_score=5, aiLevel=2, border='Border_03', obstacle='Obstacle_3_4', extr_reward=200, reward=500 WHERE id='level_30'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_41')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_41', 19, 5, 2, 'Border_04', 'Obstacle_4_3', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_41', num=19, full_score=5, aiLevel=2, border='Border_04', obstacle='Obstacle_4_3', extr_reward=200, reward=500 WHERE id='level_41'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_5')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_5', 20, 5, 2, 'Border_01', 'Obstacle_1_5', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_5', num=20, full_score=5, aiLevel=2, border='Border_01', obstacle='Obstacle_1_5', extr_reward=200, reward=500 WHERE id='level_5'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_9')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// level_9 at num 21 comes right after level_5, an example of the id order not
					// following num.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_9', 21, 5, 2, 'Border_01', 'Obstacle_1_9', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_9', num=21, full_score=5, aiLevel=2, border='Border_01', obstacle='Obstacle_1_9', extr_reward=200, reward=500 WHERE id='level_9'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_21')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_21', 22, 5, 2, 'Border_02', 'Obstacle_2_5', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_21', num=22, full_score=5, aiLevel=2, border='Border_02', obstacle='Obstacle_2_5', extr_reward=200, reward=500 WHERE id='level_21'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_31')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_31', 23, 5, 2, 'Border_03', 'Obstacle_3_5', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_31', num=23, full_score=5, aiLevel=2, border='Border_03', obstacle='Obstacle_3_5', extr_reward=200, reward=500 WHERE id='level_31'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_42')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_42', 24, 5, 2, 'Border_04', 'Obstacle_4_4', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_42', num=24, full_score=5, aiLevel=2, border='Border_04', obstacle='Obstacle_4_4', extr_reward=200, reward=500 WHERE id='level_42'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_11')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_11', 25, 5, 2, 'Border_01', 'Obstacle_1_11', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_11', num=25, full_score=5, aiLevel=2, border='Border_01', obstacle='Obstacle_1_11', extr_reward=200, reward=500 WHERE id='level_11'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_10')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_10', 26, 5, 2, 'Border_01', 'Obstacle_1_10', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_10', num=26, full_score=5, aiLevel=2, border='Border_01', obstacle='Obstacle_1_10', extr_reward=200, reward=500 WHERE id='level_10'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_22')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_22', 27, 5, 2, 'Border_02', 'Obstacle_2_6', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_22', num=27, full_score=5, aiLevel=2, border='Border_02', obstacle='Obstacle_2_6', extr_reward=200, reward=500 WHERE id='level_22'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_43')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_43', 28, 5, 2, 'Border_04', 'Obstacle_4_5', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_43', num=28, full_score=5, aiLevel=2, border='Border_04', obstacle='Obstacle_4_5', extr_reward=200, reward=500 WHERE id='level_43'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_32')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_32', 29, 5, 2, 'Border_03', 'Obstacle_3_6', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_32', num=29, full_score=5, aiLevel=2, border='Border_03', obstacle='Obstacle_3_6', extr_reward=200, reward=500 WHERE id='level_32'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_44')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// aiLevel reaches 3 at num 30 (level_44), which uses Obstacle_4_6 because 44 −
					// 38 = 6.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_44', 30, 5, 3, 'Border_04', 'Obstacle_4_6', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_44', num=30, full_score=5, aiLevel=3, border='Border_04', obstacle='Obstacle_4_6', extr_reward=200, reward=500 WHERE id='level_44'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_6')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_6', 31, 5, 3, 'Border_01', 'Obstacle_1_6', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_6', num=31, full_score=5, aiLevel=3, border='Border_01', obstacle='Obstacle_1_6', extr_reward=200, reward=500 WHERE id='level_6'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_7')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_7', 32, 5, 3, 'Border_01', 'Obstacle_1_7', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_7', num=32, full_score=5, aiLevel=3, border='Border_01', obstacle='Obstacle_1_7', extr_reward=200, reward=500 WHERE id='level_7'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_23')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_23', 33, 5, 3, 'Border_02', 'Obstacle_2_7', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_23', num=33, full_score=5, aiLevel=3, border='Border_02', obstacle='Obstacle_2_7', extr_reward=200, reward=500 WHERE id='level_23'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_33')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_33', 34, 5, 3, 'Border_03', 'Obstacle_3_7', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_33', num=34, full_score=5, aiLevel=3, border='Border_03', obstacle='Obstacle_3_7', extr_reward=200, reward=500 WHERE id='level_33'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_12')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_12', 35, 5, 3, 'Border_01', 'Obstacle_1_12', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_12', num=35, full_score=5, aiLevel=3, border='Border_01', obstacle='Obstacle_1_12', extr_reward=200, reward=500 WHERE id='level_12'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_45')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_45', 36, 5, 3, 'Border_04', 'Obstacle_4_7', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_45', num=36, full_score=5, aiLevel=3, border='Border_04', obstacle='Obstacle_4_7', extr_reward=200, reward=500 WHERE id='level_45'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_34')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_34', 37, 5, 3, 'Border_03', 'Obstacle_3_8', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_34', num=37, full_score=5, aiLevel=3, border='Border_03', obstacle='Obstacle_3_8', extr_reward=200, reward=500 WHERE id='level_34'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_8')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_8', 38, 5, 3, 'Border_01', 'Obstacle_1_8', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_8', num=38, full_score=5, aiLevel=3, border='Border_01', obstacle='Obstacle_1_8', extr_reward=200, reward=500 WHERE id='level_8'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_13')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_13', 39, 5, 3, 'Border_01', 'Obstacle_1_13', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_13', num=39, full_score=5, aiLevel=3, border='Border_01', obstacle='Obstacle_1_13', extr_reward=200, reward=500 WHERE id='level_13'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_24')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// full_score reaches 7 at num 40 (level_24) and stays 7 for the remaining
					// fifteen levels.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_24', 40, 7, 3, 'Border_02', 'Obstacle_2_8', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_24', num=40, full_score=7, aiLevel=3, border='Border_02', obstacle='Obstacle_2_8', extr_reward=200, reward=500 WHERE id='level_24'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_35')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_35', 41, 7, 3, 'Border_03', 'Obstacle_3_9', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_35', num=41, full_score=7, aiLevel=3, border='Border_03', obstacle='Obstacle_3_9', extr_reward=200, reward=500 WHERE id='level_35'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_46')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// aiLevel reaches 4 at num 42 (level_46), its highest value in this table.
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_46', 42, 7, 4, 'Border_04', 'Obstacle_4_8', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_46', num=42, full_score=7, aiLevel=4, border='Border_04', obstacle='Obstacle_4_8', extr_reward=200, reward=500 WHERE id='level_46'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_36')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_36', 43, 7, 4, 'Border_03', 'Obstacle_3_10', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_36', num=43, full_score=7, aiLevel=4, border='Border_03', obstacle='Obstacle_3_10', extr_reward=200, reward=500 WHERE id='level_36'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_47')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_47', 44, 7, 4, 'Border_04', 'Obstacle_4_9', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_47', num=44, full_score=7, aiLevel=4, border='Border_04', obstacle='Obstacle_4_9', extr_reward=200, reward=500 WHERE id='level_47'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_14')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_14', 45, 7, 4, 'Border_01', 'Obstacle_1_14', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_14', num=45, full_score=7, aiLevel=4, border='Border_01', obstacle='Obstacle_1_14', extr_reward=200, reward=500 WHERE id='level_14'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_48')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_48', 46, 7, 4, 'Border_04', 'Obstacle_4_10', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_48', num=46, full_score=7, aiLevel=4, border='Border_04', obstacle='Obstacle_4_10', extr_reward=200, reward=500 WHERE id='level_48'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_25')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_25', 47, 7, 4, 'Border_02', 'Obstacle_2_9', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_25', num=47, full_score=7, aiLevel=4, border='Border_02', obstacle='Obstacle_2_9', extr_reward=200, reward=500 WHERE id='level_25'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_37')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_37', 48, 7, 4, 'Border_03', 'Obstacle_3_11', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_37', num=48, full_score=7, aiLevel=4, border='Border_03', obstacle='Obstacle_3_11', extr_reward=200, reward=500 WHERE id='level_37'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_49')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_49', 49, 7, 4, 'Border_04', 'Obstacle_4_11', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_49', num=49, full_score=7, aiLevel=4, border='Border_04', obstacle='Obstacle_4_11', extr_reward=200, reward=500 WHERE id='level_49'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_15')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_15', 50, 7, 4, 'Border_01', 'Obstacle_1_15', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_15', num=50, full_score=7, aiLevel=4, border='Border_01', obstacle='Obstacle_1_15', extr_reward=200, reward=500 WHERE id='level_15'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_38')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_38', 51, 7, 4, 'Border_03', 'Obstacle_3_12', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_38', num=51, full_score=7, aiLevel=4, border='Border_03', obstacle='Obstacle_3_12', extr_reward=200, reward=500 WHERE id='level_38'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_16')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_16', 52, 7, 4, 'Border_01', 'Obstacle_1_16', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_16', num=52, full_score=7, aiLevel=4, border='Border_01', obstacle='Obstacle_1_16', extr_reward=200, reward=500 WHERE id='level_16'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_26')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_26', 53, 7, 4, 'Border_02', 'Obstacle_2_10', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_26', num=53, full_score=7, aiLevel=4, border='Border_02', obstacle='Obstacle_2_10', extr_reward=200, reward=500 WHERE id='level_26'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM LevelConfig WHERE id='level_50')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					// level_50 at num 54 is the final level. Adding another needs a block here, an
					// entry in the fresh list and a higher GetVersion().
					yxSqliteHelper.ExecuteQuery("REPLACE INTO LevelConfig(id, num, full_score, aiLevel, border, obstacle, extr_reward, reward, unlocked, stars) VALUES ('level_50', 54, 7, 4, 'Border_04', 'Obstacle_4_12', 200, 500, 'False', 0)");
				} else {
					yxSqliteHelper.ExecuteQuery("UPDATE LevelConfig SET id='level_50', num=54, full_score=7, aiLevel=4, border='Border_04', obstacle='Obstacle_4_12', extr_reward=200, reward=500 WHERE id='level_50'");
				}
				// Commits the level writes. Unlocked flags and stars of existing rows are
				// unchanged by this transaction.
				yxSqliteHelper.ExecuteNonQuery("end");
            }

            // GroupConfig is last among the config tables and follows the same create-or-sync
            // route.
            if(!sqliteHelper.IsTableExist<GroupConfig>())
            {
                sqliteHelper.CreateTable<GroupConfig>();
                // Three map groups, map_01 to map_03, the same ids as the map items in ItemShop.
                // Each names a ball and an upper and a lower paddle by ItemShop id, plus scene
                // object names. map_01 uses puck_01, paddle_01 and paddle_02; map_02 uses puck_01,
                // paddle_06 and paddle_07; map_03 uses puck_05, paddle_10 and paddle_11. map_01
                // and map_02 both use plane Scene_02_Planes.
                List<GroupConfig> datas = new List<GroupConfig>{new GroupConfig(){id="map_01",ball="puck_01",paddleUp="paddle_01",paddleDown="paddle_02",desktop="Scene_01_desktop",border="Scene_01_border",bottom="Scene_01_bpttom",plane="Scene_02_Planes",lights="Scene_01_light"},new GroupConfig(){id="map_02",ball="puck_01",paddleUp="paddle_06",paddleDown="paddle_07",desktop="Scene_02_desktop",border="Scene_02_border",bottom="Scene_02_bpttom",plane="Scene_02_Planes",lights="Scene_02_light"},new GroupConfig(){id="map_03",ball="puck_05",paddleUp="paddle_10",paddleDown="paddle_11",desktop="Scene_03_desktop",border="Scene_03_border",bottom="Scene_03_bpttom",plane="Scene_03_Planes",lights="Scene_03_light"}};
                // Bulk-inserts the three groups right after the table is created.
                sqliteHelper.BulkInsert(datas,typeof(GroupConfig));
            }
            else if (!sqliteHelper.IsTableExist<DbInfo>() || int.Parse(sqliteHelper.SelectAll<DbInfo>()[0].value) < GetVersion())
            {
				// Same entry condition and cast as the earlier sync blocks. The three group writes
				// share one transaction.
				var yxSqliteHelper = ((YxSqliteOrmHelper)sqliteHelper).sqliteHelper;
				yxSqliteHelper.ExecuteNonQuery("begin");
				var queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM GroupConfig WHERE id='map_01')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO GroupConfig(id, ball, paddleUp, paddleDown, desktop, border, bottom, plane, lights) VALUES ('map_01', 'puck_01', 'paddle_01', 'paddle_02', 'Scene_01_desktop', 'Scene_01_border', 'Scene_01_bpttom', 'Scene_02_Planes', 'Scene_01_light')");
				} else {
					// Every column is overwritten, so after a sync each existing group row holds
					// exactly these literals, including the ball and paddle ids it points to in
					// ItemShop.
					yxSqliteHelper.ExecuteQuery("UPDATE GroupConfig SET id='map_01', ball='puck_01', paddleUp='paddle_01', paddleDown='paddle_02', desktop='Scene_01_desktop', border='Scene_01_border', bottom='Scene_01_bpttom', plane='Scene_02_Planes', lights='Scene_01_light' WHERE id='map_01'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM GroupConfig WHERE id='map_02')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO GroupConfig(id, ball, paddleUp, paddleDown, desktop, border, bottom, plane, lights) VALUES ('map_02', 'puck_01', 'paddle_06', 'paddle_07', 'Scene_02_desktop', 'Scene_02_border', 'Scene_02_bpttom', 'Scene_02_Planes', 'Scene_02_light')");
				} else {
					// map_02 shares puck_01 with map_01 but uses paddle_06 and paddle_07, both
					// inserted as not got in ItemShop.
					yxSqliteHelper.ExecuteQuery("UPDATE GroupConfig SET id='map_02', ball='puck_01', paddleUp='paddle_06', paddleDown='paddle_07', desktop='Scene_02_desktop', border='Scene_02_border', bottom='Scene_02_bpttom', plane='Scene_02_Planes', lights='Scene_02_light' WHERE id='map_02'");
				}
				queryResult = yxSqliteHelper.ExecuteQuery("SELECT EXISTS(SELECT * FROM GroupConfig WHERE id='map_03')");
				if ((long)queryResult.Rows [0] [0] == 0) {
					yxSqliteHelper.ExecuteQuery("REPLACE INTO GroupConfig(id, ball, paddleUp, paddleDown, desktop, border, bottom, plane, lights) VALUES ('map_03', 'puck_05', 'paddle_10', 'paddle_11', 'Scene_03_desktop', 'Scene_03_border', 'Scene_03_bpttom', 'Scene_03_Planes', 'Scene_03_light')");
				} else {
					// map_03 uses paddle_10 and paddle_11, the two paddles ItemShop inserts as
					// free and got, together with puck_05.
					yxSqliteHelper.ExecuteQuery("UPDATE GroupConfig SET id='map_03', ball='puck_05', paddleUp='paddle_10', paddleDown='paddle_11', desktop='Scene_03_desktop', border='Scene_03_border', bottom='Scene_03_bpttom', plane='Scene_03_Planes', lights='Scene_03_light' WHERE id='map_03'");
				}
				// Commits the group writes. This is the last transaction opened by this method.
				yxSqliteHelper.ExecuteNonQuery("end");
            }

            // DbInfo is created only here, after all table blocks. While it was missing, every
            // existing table above took the sync branch, because a missing DbInfo counts as an old
            // version.
            if(!sqliteHelper.IsTableExist<DbInfo>())
            {
                sqliteHelper.CreateTable<DbInfo>();
            }
            // The version row is written on every call, not only after a sync. It comes after all
            // table blocks so that their checks saw the old value; moving it earlier would make
            // the blocks after it skip syncing.
            DbInfo dbInfo = new DbInfo();
            dbInfo.key = "version";
            // Stored as text in the form int.Parse reads back in the version checks. With
            // GetVersion() returning 4, this is "4".
            dbInfo.value = GetVersion().ToString();
            // Writes the row keyed 'version'. The checks above read DbInfo's first row, so this
            // row has to be that first row for the next call's comparison to see the new value.
            sqliteHelper.InsertOrUpdate<DbInfo>(dbInfo);

        }
    }
}
