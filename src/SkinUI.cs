/*
 * Builds and runs the skin selection screen for map, paddle and puck items. Awake clones a
 * template Item for each displayed shop entry into its grid or table, keyed by id in itemMap and
 * listed in allItem. UI events arrive through OnHandleAction, which switches the visible tab or
 * sends item clicks and purchases on to SetClick. selectedMap holds the equipped item for each
 * category prefix and is filled on the first Show; tmpMap holds the previewed, not yet owned item
 * for each prefix. SetClick indexes selectedMap directly, so Show must run once before any owned
 * item is clicked.
 */
using UnityEngine;
using System.Collections.Generic;

using yX.Invoke;
using yX.Unity;
using jalriNor.Excel;
using jalriNor.Cs;
using yX.UI;
using jalriNor.Unity;

public class SkinUI : AbsUI 
{
	public GameObject mapScroll, paddleScroll, puckScroll;
	public GameObject btnMap, btnPaddle, btnPuck;
	public GameObject btnMap2, btnPaddle2, btnPuck2;

	public UIStretch lbMap,lbPuck,lbPaddle;
	
	public Item mapItem, paddleItem, puckItem;
	public UIGrid mapGrid;
	public UITable paddleTable,puckTable;

	List<Item> allItem = null;
	Dictionary<string,Item> itemMap = null;
	Dictionary<string,Item> selectedMap = null;
	Dictionary<string,Item> tmpMap = null;
	
	bool inited = false;
	
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static SkinUI Instance;
	
	static Dictionary<string,int> ki;

	void Awake ()
	{
		itemMap = new Dictionary<string, Item>();
		allItem = new List<Item>();
		
		Instance = this;
		GenerateAll();

		// Detaching the templates removes them from the containers' children before the Reposition
		// calls below. The map template is destroyed, while the paddle and puck templates are kept
		// hidden so RefillTables can clone them later.
		mapItem.transform.parent = puckItem.transform.parent = paddleItem.transform.parent = null;
		Destroy(mapItem.gameObject);
		
		paddleItem.gameObject.SetActiveRecursively(false);
		puckItem.gameObject.SetActiveRecursively(false);
		
		paddleTable.Reposition();
		puckTable.Reposition();
		mapGrid.Reposition();
		
		selectedMap = new Dictionary<string, Item>();
		tmpMap      = new Dictionary<string, Item>();
	}
	
	/// <summary>
	/// Adds only paddle and puck entries that are displayed and not yet in itemMap, so repeated
	/// calls add only new ids. Map ids are never added here, because mapItem was destroyed in
	/// Awake.
	/// </summary>
	public void RefillTables()
	{
		List<Excel.ItemShop> list = Singleton<ConfigData>.Instance.GetDartShopList();
		foreach(Excel.ItemShop item in list)
		{
			if(!item.display || itemMap.ContainsKey(item.id))
			{
				continue;
			}
			Item tmp = null;
			
			if(item.id.StartsWith("paddle"))
			{
				tmp = paddleItem.CreatItem(item, paddleTable.transform, paddleScroll.GetComponent<UIScrollView>());
			}
			else if(item.id.StartsWith("puck"))
			{
				tmp = puckItem.CreatItem(item, puckTable.transform, puckScroll.GetComponent<UIScrollView>());
			}
			
			if(tmp != null)
			{
				allItem.Add(tmp);
				itemMap.Add(item.id, tmp);
			}
		}
		paddleTable.Reposition();
		puckTable.Reposition();
	}
	
	/// <summary>
	/// Any displayed id that does not start with "map" or "paddle" gets the puck template. A
	/// repeated id in the list makes itemMap.Add throw.
	/// </summary>
	void GenerateAll()
	{	
		List<Excel.ItemShop> list = Singleton<ConfigData>.Instance.GetDartShopList();
		foreach(Excel.ItemShop item in list)
		{
			if(!item.display)
			{
				continue;
			}
			
			Item tmp = null;
			
			if(item.id.StartsWith("map"))
			{
				tmp = mapItem.CreatItem(item, mapGrid.transform, mapScroll.GetComponent<UIScrollView>());
			}
			else if(item.id.StartsWith("paddle"))
			{
				tmp = paddleItem.CreatItem(item, paddleTable.transform, paddleScroll.GetComponent<UIScrollView>());
			}
			else 
			{
				tmp = puckItem.CreatItem(item, puckTable.transform, puckScroll.GetComponent<UIScrollView>());
			}
			allItem.Add(tmp);
			itemMap.Add(item.id, tmp);
		}
	}
	
	void Start() 
	{
		// Subscribes to the shared action handler. OnDestroy removes the subscription, so the
		// handler does not keep calling a destroyed panel.
		SingletonScript<UIActionHandler>.Instance.onHandleAction += OnHandleAction;
	}
	
	public void OnDestroy() 
	{
		SingletonScript<UIActionHandler>.Instance.onHandleAction -= OnHandleAction;
	}	
	public void RefreshAll()
	{
		for(int i = 0; i < allItem.Count; i++)
		{
			allItem[i].RefreshState();
		}
	}
	public virtual bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent) 
	{
		// Each tab has two event names, the plain one and the "_1" one. Each branch shows one of
		// btnX and btnX2 per category, raises the active tab's label height from 0.06 to 0.07, and
		// shows only that tab's scroll view.
		switch(uiEvent.name)
		{
			case "Btn_2_Map":
			case "Btn_2_Map_1":
				btnMap.active 		= true;
				btnMap2.active 		= false;
				btnPaddle.active 	= false;
				btnPaddle2.active 	= true;
				btnPuck.active 		= false;
				btnPuck2.active 		= true;
				
				lbMap.relativeSize.y = 0.07f;
				lbPuck.relativeSize.y = 0.06f;
				lbPaddle.relativeSize.y = 0.06f;
				
				mapScroll.SetActiveRecursively(true);
				paddleScroll.SetActiveRecursively(false);
				puckScroll.SetActiveRecursively(false);
				break;
			case "Btn_3_Paddle":
			case "Btn_3_Paddle_1":
				btnMap.active 		= false;
				btnMap2.active 		= true;
				btnPaddle.active 	= true;
				btnPaddle2.active 	= false;
				btnPuck.active 		= false;
				btnPuck2.active 	= true;				
				
				lbMap.relativeSize.y = 0.06f;
				lbPuck.relativeSize.y = 0.06f;
				lbPaddle.relativeSize.y = 0.07f;
				
				mapScroll.SetActiveRecursively(false);
				paddleScroll.SetActiveRecursively(true);
				puckScroll.SetActiveRecursively(false);
				break;
			case "Btn_4_Puck":
			case "Btn_4_Puck_1":
				btnMap.active 		= false;
				btnMap2.active 		= true;
				btnPaddle.active 	= false;
				btnPaddle2.active 	= true;
				btnPuck.active 		= true;
				btnPuck2.active 	= false;

				
				lbMap.relativeSize.y = 0.06f;
				lbPuck.relativeSize.y = 0.07f;
				lbPaddle.relativeSize.y = 0.06f;
				
				mapScroll.SetActiveRecursively(false);
				paddleScroll.SetActiveRecursively(false);
				puckScroll.SetActiveRecursively(true);
				break;
		}
		// Item events are named by item id, so the whole event name is the itemMap key.
		if(uiEvent.name.StartsWith("map_")||uiEvent.name.StartsWith("paddle_")||uiEvent.name.StartsWith("puck_"))
		{
			ClickeItem(uiEvent.name);
		}
		
		if(uiEvent.name.StartsWith("BuyItem_"))
		{
			// Substring(8) strips "BuyItem_", so "BuyItem_puck_06" becomes "puck_06".
			BuyItem(uiEvent.name.Substring(8));
		}
		return false;
	}
	
	void BuyItem(string name)
	{
		// key is the category prefix, for example "puck" from "puck_06".
		string key = name.Split('_')[0];
		Item item = null;
		itemMap.TryGetValue(name, out item);
		if(item!=null)
		{
			int price = Singleton<ConfigData>.Instance.GetItemPrice(name);
			// When coins suffice, the price is deducted and the item is marked owned. Clearing
			// tmpMap[key] means a later click on an unowned item in this category will not
			// deselect the earlier preview, which may now be the equipped item. When coins fall
			// short, the shop opens instead.
			if(Singleton<GameContext>.Instance.coins >=price)
			{		
				Singleton<GameContext>.Instance.coins -= price;
				Singleton<ConfigData>.Instance.GotItem(name);
				SingletonScript<SoundManager>.Instance.PlayEffect ("fx_buy", false);				
				tmpMap[key] = null;
				ClickeItem(name);
				Singleton<FlurryLogger>.Instance.Coins_Consume("Buy_" + name);
			}
			else
			{
				UIManager.Instance.ShowShop("Map");
			}
		}
	}
	
	void ClickeItem(string name)
	{
		SingletonScript<SoundManager>.Instance.PlayEffect ("fx_button", false);
		// Ownership decides whether the click equips the item or only previews it.
		SetClick(name, Singleton<ConfigData>.Instance.HasItem(name));
	}
	void SetClick(string name, bool got)
	{
		
		string key = name.Split('_')[0];
		Item item = null;
		itemMap.TryGetValue(name, out item);
		if(got)// has got
		{
			if(name.StartsWith("map_"))
			{
				Singleton<GameContext>.Instance.current_map = name;
			}
			else if(name.StartsWith("paddle_"))
			{
				Singleton<GameContext>.Instance.current_paddle = name;
			}
			else if(name.StartsWith("puck_"))
			{
				Singleton<GameContext>.Instance.current_puck = name;
			}
			// The entry for key is added on the first Show. The previously equipped item is
			// deselected before it is replaced.
			selectedMap[key].Selected(false);
			selectedMap[key] = item;
			
		}
		else // has not got
		{
			// For an unowned item, the earlier preview in this category, if there is one, is
			// deselected and replaced. A null entry, left by a purchase, is simply overwritten.
			if(tmpMap.ContainsKey(key))
			{
				if(tmpMap[key] != null)
				{
					tmpMap[key].Selected(false);
				}
				tmpMap[key] = item;
			}
			else
			{
				tmpMap.Add(key, item);
			}
		}
		item.Selected(true);
		item.RefreshState();
	}	
	
	public override void Show()
	{
		Adunion4Unity.Instance.ShowFullScreenAd ("20");
		base.Show();
		paddleTable.Reposition();
		puckTable.Reposition();
		mapGrid.Reposition();
		
		mapScroll.GetComponent<UIScrollView>().ResetPosition();
		
		btnMap.active 		= true;
		btnMap2.active 		= false;
		btnPaddle.active 	= false;
		btnPaddle2.active 	= true;
		btnPuck.active 		= false;
		btnPuck2.active 		= true;
		
		// Runs on the first Show only. The equipped map, paddle and puck ids from GameContext are
		// looked up and marked selected, keyed by the same prefixes SetClick derives from item
		// names.
		if(!inited)
		{
			Item item = null;
			itemMap.TryGetValue(Singleton<GameContext>.Instance.current_map, out item);
			selectedMap.Add("map", item);
			itemMap.TryGetValue(Singleton<GameContext>.Instance.current_paddle, out item);
			selectedMap.Add("paddle", item);
			itemMap.TryGetValue(Singleton<GameContext>.Instance.current_puck, out item);
			selectedMap.Add("puck", item);
			
			foreach(Item tt in selectedMap.Values)
			{
				tt.Selected(true);
			}
			inited = true;
		}
		RefreshAll();
		
		// Show always returns to the map tab: the map button state is set above, and the paddle
		// and puck scroll views are hidden here.
		paddleScroll.SetActiveRecursively(false);
		puckScroll.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
