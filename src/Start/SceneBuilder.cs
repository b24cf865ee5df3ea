/*
 * Assembles each scene's object tree in code: BuildLoading, BuildMenu, and the match scenes
 * BuildGlow and BuildTest. Node creates and parents a GameObject, and its generic form returns the
 * one component it adds, so a builder can create a child and assign it to a script's public field
 * in one expression. Button and Sprite are built on Node, and each panel builder passes the
 * panel's GameObject down as the parent of everything it makes. BuildMenu runs the panel builders
 * one after another under a single UI Root, while BuildGlow and BuildTest first call
 * BuildMatchCommon for the cameras, HUD and input, then add their own game objects.
 */
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Cs;

/// <summary>
/// Builds what each scene holds: the GameObjects with the game's components and the fields the
/// scripts read. Art is left blank; a button is a child object with a UIEvent and a sprite of its
/// own name, under the panel that shows it.
/// </summary>
public static class SceneBuilder
{
	public static GameObject Node(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		return go;
	}

	/// <summary>
	/// Returns the added component, not the GameObject, so callers use .gameObject on the result
	/// when they need it as a parent.
	/// </summary>
	public static T Node<T>(string name, GameObject parent = null) where T : Component
	{
		return Node(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Callers that want another picture overwrite spriteName afterwards, as BuildDifficulty does
	/// with level_0 to level_4 and BuildGameUI with btn_cemar.
	/// </summary>
	public static GameObject Button(string name, GameObject parent)
	{
		GameObject go = Node(name, parent);
		go.AddComponent<UIEvent>();
		go.AddComponent<UISprite>().spriteName = name;
		return go;
	}

	/// <summary>
	/// Unlike Button it adds no UIEvent, so these are plain images; an empty spriteName is passed
	/// where no picture is chosen here, as for Icon, Item_i, UpOver and DownOver.
	/// </summary>
	static UISprite Sprite(string name, GameObject parent, string spriteName)
	{
		UISprite sprite = Node<UISprite>(name, parent);
		sprite.spriteName = spriteName;
		return sprite;
	}

	public static void BuildLoading()
	{
		Loading loading = Node<Loading>("Loading");
		Sprite("Background", loading.gameObject, "bg_loading");
		loading.bar = Node<UISlider>("Bar", loading.gameObject);

		// The native side sends its answers to this object by name, in every scene.
		GameObject handler = Node("UnityHandler");
		UnityHandler unityHandler = handler.AddComponent<UnityHandler>();
		unityHandler.IsDontDestroy = true;
		unityHandler.IsDestroyGameObject = true;
		handler.AddComponent<DoodleListener>();
	}

	public static void BuildMenu()
	{
		// The builders below run in a fixed order, which is also the sibling order of the panels
		// under UI Root, since each new child is appended after the existing ones.
		GameObject root = Node("UI Root");
		UIManager manager = root.AddComponent<UIManager>();
		manager.pnTop = Node("pnTop", root);
		manager.pnLoading = Node("pnLoading", root);
		Sprite("Background", manager.pnLoading, "bg_loading");

		GameObject coins = Node("CoinGroup", root);
		coins.AddComponent<CoinGroup>();
		Node<UILabel>("Lb_Coin", coins);
		Button("Btn_BuyCoin", coins);

		GameObject ads = Node("VideoAdManager", root);
		ads.AddComponent<VideoAdManager>();
		// The ad button is a Sprite with VideoAdButton added to its GameObject, so unlike Button
		// it has no UIEvent and its sprite name differs from its object name.
		Sprite("VideoAdButton", ads, "freeicon_01").gameObject.AddComponent<VideoAdButton>();

		BuildMain(root);
		BuildDifficulty(root);
		BuildLevels(root);
		BuildSkins(root);
		BuildShop(root);
		BuildSpecial(root);
		BuildDaily(root);
		BuildSetting(root);
		BuildExit(root);
		// This RateUI panel is built here rather than by a Build method; BuildGameUI builds a
		// separate one for the match scenes, with a label and Btn_Rate but no back button.
		RateUI rate = Node<RateUI>("pnRate", root);
		Button("Btn_Rate", rate.gameObject);
		Button("Btn_0_Back", rate.gameObject);
	}

	static void BuildMain(GameObject root)
	{
		MainUI main = Node<MainUI>("pnMain", root);
		GameObject pn = main.gameObject;
		foreach (string name in new[] { "MainBtn_0", "MainBtn_1", "MainBtn_2", "MainBtn_4", "Btn_0_Setting", "Btn_4_Shop" })
		{
			Button(name, pn);
		}
		// Read inside out: Button makes MainBtn_3 under pn, Sprite hangs MoreGamePoint under that
		// button, and moreGamePoint keeps only the point's GameObject.
		main.moreGamePoint = Sprite("MoreGamePoint", Button("MainBtn_3", pn), "red_point").gameObject;
		GameObject daily = Button("Btn_2_Daily", pn);
		main.btDaily = daily.GetComponent<UISprite>();
		main.dailyPoint = Sprite("DailyPoint", daily, "red_point").gameObject;
		main.btSpecial = Button("Btn_1_Special", pn);
		main.lbTimer = Node<UILabel>("Lb_Timer", main.btSpecial);
		main.Bottom_Btns = Node<UIAnchor>("Bottom_Btns", pn);
	}

	static void BuildDifficulty(GameObject root)
	{
		DifficultyLevelUI difficulty = Node<DifficultyLevelUI>("pnDifficulty", root);
		GameObject pn = difficulty.gameObject;
		difficulty.listBtn = new List<UISprite>();
		// Buttons are added in order, so listBtn[i] is LevelBtn_i with sprite level_i, for i from
		// 0 to 4.
		for (int i = 0; i < 5; i++)
		{
			UISprite sprite = Button("LevelBtn_" + i, pn).GetComponent<UISprite>();
			sprite.spriteName = "level_" + i;
			difficulty.listBtn.Add(sprite);
		}
		Button("Btn_0_Back", pn);
		difficulty.dialog = Node("pnUnlockDialog", pn);
		difficulty.lbUnlock = Node<UILabel>("Lb_Unlock", difficulty.dialog);
	}

	static void BuildLevels(GameObject root)
	{
		LevelUI levels = Node<LevelUI>("pnLevel", root);
		GameObject pn = levels.gameObject;
		// CellGroup sits under the scroll view and carries a UIAnchor, the UITable kept in
		// levels.table, and a StageBlocksScroll whose pnCellGroup points back to CellGroup itself.
		levels.scorll = Node<UIScrollView>("Scroll", pn);
		GameObject cells = Node("CellGroup", levels.scorll.gameObject);
		cells.AddComponent<UIAnchor>();
		levels.table = cells.AddComponent<UITable>();
		cells.AddComponent<StageBlocksScroll>().pnCellGroup = cells;

		// The Level_Cell template is a child of the panel, not of CellGroup; its stars are added
		// in order, so stars[i] is Star_i for i from 0 to 2.
		GameObject cell = Button("Level_Cell", pn);
		LevelCell levelCell = cell.AddComponent<LevelCell>();
		levelCell.lbId = Node<UILabel>("Lb_Id", cell);
		levelCell.stars = new List<UISprite>();
		for (int i = 0; i < 3; i++)
		{
			levelCell.stars.Add(Sprite("Star_" + i, cell, "star"));
		}
		levels.cell = cell;

		Button("Btn_Level_Intro", pn);
		Button("Btn_0_Back", pn);
		levels.pnDialog = Node("pnIntroDialog", pn);
		Node<UILabel>("Lb_Intro", levels.pnDialog).text = "Beat the AI on each table to unlock the next level.";
	}

	static void BuildSkins(GameObject root)
	{
		SkinUI skin = Node<SkinUI>("pnSkin", root);
		GameObject pn = skin.gameObject;
		Button("Btn_0_Back", pn);
		skin.btnMap = Button("Btn_2_Map", pn);
		skin.btnMap2 = Button("Btn_2_Map_1", pn);
		skin.btnPaddle = Button("Btn_3_Paddle", pn);
		skin.btnPaddle2 = Button("Btn_3_Paddle_1", pn);
		skin.btnPuck = Button("Btn_4_Puck", pn);
		skin.btnPuck2 = Button("Btn_4_Puck_1", pn);
		skin.lbMap = Node<UIStretch>("Lb_Map", pn);
		skin.lbPaddle = Node<UIStretch>("Lb_Paddle", pn);
		skin.lbPuck = Node<UIStretch>("Lb_Puck", pn);

		// Each scroll field keeps the scroll view's GameObject; under it goes a UIGrid for maps or
		// a UITable for paddles and pucks, and under that the one item template from SkinItem.
		skin.mapScroll = Node<UIScrollView>("MapScroll", pn).gameObject;
		skin.mapGrid = Node<UIGrid>("MapGrid", skin.mapScroll);
		skin.mapItem = SkinItem("MapItem", skin.mapGrid.gameObject, true);
		skin.paddleScroll = Node<UIScrollView>("PaddleScroll", pn).gameObject;
		skin.paddleTable = Node<UITable>("PaddleTable", skin.paddleScroll);
		skin.paddleItem = SkinItem("PaddleItem", skin.paddleTable.gameObject, false);
		skin.puckScroll = Node<UIScrollView>("PuckScroll", pn).gameObject;
		skin.puckTable = Node<UITable>("PuckTable", skin.puckScroll);
		skin.puckItem = SkinItem("PuckItem", skin.puckTable.gameObject, false);
	}

	/// <summary>
	/// The row template that SkinUI clones for each item; the clone is clicked by the item's id.
	/// </summary>
	static Item SkinItem(string name, GameObject parent, bool isMap)
	{
		GameObject go = Button(name, parent);
		go.AddComponent<UIDragScrollView>();
		Item item = go.AddComponent<Item>();
		item.imIcon = Sprite("Icon", go, "");
		item.imMapSelect = Sprite("Selected", go, "selected");
		if (isMap)
		{
			// Every table is free or a daily reward: a table row has no buy button.
			Node<UITexture>("Preview", go);
			item.map2Label = Node<UILabel>("Lb_Map2", go);
			item.map2Label.text = "Daily reward of day 7";
		}
		else
		{
			// Only paddle and puck rows get BuyItem, with Coin and Lb_Price as its children; map
			// rows leave btnBuy, imCoin and lbPrice unset and fill map2Label instead.
			item.btnBuy = Button("BuyItem", go);
			item.imCoin = Sprite("Coin", item.btnBuy, "coin").gameObject;
			item.lbPrice = Node<UILabel>("Lb_Price", item.btnBuy);
		}
		return item;
	}

	static void BuildShop(GameObject root)
	{
		ShopUI shop = Node<ShopUI>("pnShop", root);
		shop.lbNumList = new List<UILabel>();
		shop.lbPriceList = new List<UILabel>();
		// Both labels of button i are added in the same pass, so lbNumList[i] and lbPriceList[i]
		// belong to Coint_BUY_i even though every button names them alike.
		for (int i = 0; i < 6; i++)
		{
			GameObject buy = Button("Coint_BUY_" + i, shop.gameObject);
			shop.lbNumList.Add(Node<UILabel>("Lb_Num", buy));
			shop.lbPriceList.Add(Node<UILabel>("Lb_Price", buy));
		}
		Button("Btn_0_Back", shop.gameObject);
	}

	static void BuildSpecial(GameObject root)
	{
		SpecialUI special = Node<SpecialUI>("pnSpecial", root);
		GameObject pn = special.gameObject;
		special.ballList = new List<UISprite>();
		special.coinList = new List<GameObject>();
		// One item sprite and one coin per entry of SpecialUI.idArray, so ballList and coinList
		// match that array's length and order.
		for (int i = 0; i < SpecialUI.idArray.Length; i++)
		{
			special.ballList.Add(Sprite("Item_" + i, pn, ""));
			GameObject coin = Sprite("Coin_" + i, pn, "coin").gameObject;
			Node<UILabel>("Lb_Coin", coin);
			special.coinList.Add(coin);
		}
		special.lbTimer = Node<UILabel>("Lb_Timer", pn);
		Button("Btn_Special_Buy", pn);
		Button("Btn_0_Back", pn);
	}

	static void BuildDaily(GameObject root)
	{
		DailyUI daily = Node<DailyUI>("pnDaily", root);
		daily.list = new List<DailyItem>();
		for (int i = 0; i < 7; i++)
		{
			GameObject day = Button("Daliy_" + i, daily.gameObject);
			Sprite("Icon", day, "coin");
			Sprite("Got", day, "got");
			Node<UILabel>("Lb_Coin", day);
			DailyItem item = day.AddComponent<DailyItem>();
			if (i == 1 || i == 6)
			{
				// Days 2 and 7 show their item (picture and name) instead of the coins while it is
				// not owned or was given in this streak.
				Sprite("Name", day, i == 1 ? "name_paddle" : "name_map");
				// For i = 1 this picks name_paddle and Scene_01_handle_v1, for i = 6 name_map and
				// map_2; on the other five days otherCoin stays unset.
				item.otherCoin = Sprite("OtherCoin", day, i == 1 ? "Scene_01_handle_v1" : "map_2");
			}
			daily.list.Add(item);
		}
		Button("Btn_0_Back", daily.gameObject);
	}

	static void BuildSetting(GameObject root)
	{
		SettingUI setting = Node<SettingUI>("pnSetting", root);
		GameObject pn = setting.gameObject;
		// Here the close overlays are siblings of their buttons under the panel, whereas the pause
		// panel in BuildGameUI puts each overlay under its own button.
		foreach (string name in new[] { "Btn_1_Sound", "Btn_2_Vibrate", "Btn_3_Music", "Btn_4_Notif", "Btn_5_PlayBack",
			"Im_Paticle_full", "Im_Paticle_normal", "Im_Paticle_low", "Btn_0_Back" })
		{
			Button(name, pn);
		}
		foreach (string name in new[] { "sound_close", "vibrate_close", "music_close", "playback_close", "notification_close" })
		{
			Sprite(name, pn, "closed");
		}
		Node<UISlider>("Im_Paticle_Curs", pn);
	}

	static void BuildExit(GameObject root)
	{
		ExitUI exit = Node<ExitUI>("pnExit", root);
		exit.title = Node<UIAnchor>("Title", exit.gameObject);
		exit.buttons = Node<UIAnchor>("Buttons", exit.gameObject);
		// Each with-ad value is 0.2 above its no-ad value, so title and buttons keep the same 0.4
		// distance in both cases: 0.3 to -0.1, and 0.1 to -0.3.
		exit.titleWithAd = 0.3f;
		exit.titleNoAd = 0.1f;
		exit.buttonsWithAd = -0.1f;
		exit.buttonsNoAd = -0.3f;
		Node<UILabel>("Lb_Title", exit.title.gameObject).text = "Exit the game?";
		Button("Exit_yes", exit.buttons.gameObject);
		Button("Btn_0_Back", exit.buttons.gameObject);
	}

	/// <summary>
	/// What both match scenes share: the chassis, the border's collider, the HUD with its panels, and
	/// the input.
	/// </summary>
	static void BuildMatchCommon(Vector3 cameraPosition, Quaternion cameraRotation, float cameraSize)
	{
		Node("Chassis");
		Node<BoxCollider>("Border");

		Camera camera = Node<Camera>("Main Camera");
		camera.transform.position = cameraPosition;
		camera.transform.rotation = cameraRotation;
		// orthographicSize is half the height an orthographic camera shows, so 13 in BuildGlow
		// spans 26 units and 7 in BuildTest spans 14.
		camera.orthographicSize = cameraSize;

		BuildGameUI();
		Camera uiCamera = Node<Camera>("UI Camera");
		Node<InputManager>("InputManager").uiCamera = uiCamera;
	}

	static void BuildGameUI()
	{
		GameUI ui = Node<GameUI>("GameUI");
		GameObject hud = ui.gameObject;
		ui.lbUpScore = Node<UILabel>("Lb_UpScore", hud);
		ui.lbDownScore = Node<UILabel>("Lb_DownScore", hud);
		ui.lbAllScore = Node<UILabel>("Lb_AllScore", hud);
		ui.lbTarget = Node<UILabel>("Lb_Target", hud);
		ui.A = Node<UIAnchor>("AnchorA", hud);
		ui.B = Node<UIAnchor>("AnchorB", hud);
		ui.C = Node<UIAnchor>("AnchorC", hud);
		ui.pointer = Sprite("Pointer", hud, "pointer").gameObject;
		ui.pointer.AddComponent<UIAnchor>();
		ui.goal = Sprite("Goal", hud, "goal").gameObject;
		ui.goal.AddComponent<UIAnchor>();
		Button("Btn_Pause", hud);
		ui.btnLookAround = Button("Btn_LookAround", hud).GetComponent<UISprite>();
		ui.btnLookAround.spriteName = "btn_cemar";
		ui.imFinger = Sprite("Finger", hud, "finger").gameObject;
		// Finger and pnTwoGameOver are the only HUD parts switched off at build time; pnPause,
		// pnWin, pnLose and pnRate start active.
		ui.imFinger.SetActive(false);
		ui.gpSkip = Node("gpSkip", hud);
		Button("Btn_Skip", ui.gpSkip);
		ui.pnTop = Node("pnTop", hud);

		ui.pnPause = Node("pnPause", hud);
		foreach (string name in new[] { "Btn_4_Resume", "Btn_5_Quit", "Btn_Replay" })
		{
			Button(name, ui.pnPause);
		}
		// sound, vibrate and playback keep the closed overlay under each button, not the button
		// itself.
		ui.sound = Sprite("sound_close", Button("Btn_1_Sound", ui.pnPause), "closed");
		ui.vibrate = Sprite("vibrate_close", Button("Btn_2_Vibrate", ui.pnPause), "closed");
		ui.playback = Sprite("playback_close", Button("Btn_3_PlayBack", ui.pnPause), "closed");

		ui.pnWin = Node("pnWin", hud);
		Sprite("Title", ui.pnWin, "img_win");
		ui.gpReward = Sprite("Reward", ui.pnWin, "coin");
		ui.lbReward = Node<UILabel>("Lb_Reward", ui.gpReward.gameObject);
		Button("Btn_Win_Quit", ui.pnWin);
		Button("Btn_Replay", ui.pnWin);

		ui.pnLose = Node("pnLose", hud);
		Sprite("Title", ui.pnLose, "img_lose");
		Button("Btn_Quit", ui.pnLose);
		Button("Btn_Replay", ui.pnLose);

		ui.TwoGameOver = Node("pnTwoGameOver", hud);
		ui.upOver = Sprite("UpOver", ui.TwoGameOver, "");
		ui.downOver = Sprite("DownOver", ui.TwoGameOver, "");
		Button("Btn_Quit", ui.TwoGameOver);
		ui.TwoGameOver.SetActive(false);

		ui.pnRate = Node<RateUI>("pnRate", hud);
		Node<UILabel>("Lb_Rate", ui.pnRate.gameObject).text = "Enjoying the game? Rate it!";
		Button("Btn_Rate", ui.pnRate.gameObject);
	}

	public static void BuildGlow()
	{
		// The camera looks straight down at the table, which lies in the x-z plane.
		BuildMatchCommon(new Vector3(0, 20, 0), Quaternion.Euler(90, 0, 0), 13);
		Camera.main.gameObject.AddComponent<CamraMove>();
		PhysicSimulate physics = Node<PhysicSimulate>("PhysicSimulate");
		physics.playBackView = Node("pnReplay", physics.gameObject);
		Node<UILabel>("Lb_Replay", physics.playBackView).text = "REPLAY";

		Game game = Node<Game>("Game");
		game.HandleInitYPercent = 0.7f;
		BoxCollider gate = Node<BoxCollider>("Gate", game.gameObject);
		// The gate's box is 4 units along x and 1 along y and z; only its GameObject is stored in
		// game.gate.
		gate.size = new Vector3(4, 1, 1);
		game.gate = gate.gameObject;
		game.planeShine = Node("PlaneShine", game.gameObject);
	}

	public static void BuildTest()
	{
		// The camera looks along z at the level table, which lies in the x-y plane.
		BuildMatchCommon(new Vector3(0, 0, -20), Quaternion.identity, 7);

		LevelGame game = Node<LevelGame>("LevelGame");
		game.gameObject.AddComponent<ObstacleManager>();
		// Resources.Load gives null when no asset is at that path, and the as cast gives null when
		// the asset is not a GameObject, so ballPrefab is null in either case.
		game.ballPrefab = Resources.Load("Prefabs/New/Pucks/Ball") as GameObject;
	}
}
