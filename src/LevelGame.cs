/*
 * Runs a challenge level: the player's bottom paddle faces an AI paddle, and the match ends once
 * either side scores more than half the level's full_score. LoadLevel builds or rebuilds the table
 * from the level config. Obstacles are swapped on every load, and the border and desktop only when
 * the level id changes. Paddles and puck are created once, then every load resets them. GetGoal
 * counts each goal and, when the match is not yet over, reloads the same level after a one second
 * delay. At match end it pays coins, records stars and progress, and reports the result to GameUI.
 * The static levelId is set to -1 in Awake so the first load counts as a new level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Sounds;
using jalriNor.Excel;
using jalriNor.Unity;
using jalriNor.Cs;

public class LevelGame : AbsGame {

	
	private FSHandle handle;
	private FSBall ball;
	private float groundSize = 5.86f;
	private GameObject handleUp;
	private GameObject handleDown;
	private GameObject border;
	private GameObject desktop;
	private GameObject obstacle;
	private LevelConfig config;
	private ObstacleManager obstacleManager;
	
	public static float	Goal_Y = 6f;
	public static int levelId = -1;

	public GameObject ballPrefab;
	
	void Awake () {
		levelId = -1;
		base.Awake ();
	}

	void Start() {
		obstacleManager = GetComponent<ObstacleManager>();
		// An extra prefab is instantiated only when the Android check passes.
		if (AndroidManager.Instance.IsHigherThan23()) {
			GameObject patchObject = Resources.Load("Prefabs/FUCK") as GameObject;
			patchObject = Instantiate(patchObject) as GameObject;
		}
		LoadLevel(builder.levelId, false);
	}
	
	public void LoadLevel(int id,bool clearScore=false) {

		// Any id outside the configured level list, including Next past the last level or Last
		// before the first, quits instead of loading.
		if(id < 0 || id >= ConfigData.Instance.GetLevelList().Count) {
			GameUI.Instance.Quit();
			return;
		}
		// A new level plays the start sound; reloading the current one plays the replace sound.
		jalriNor.Unity.SingletonScript<SoundManager>.Instance.PlayEffect(id != levelId ? "fx_start" : "fx_replace", false);

		if(clearScore) {
			downScore=upScore=0;
			GameUI.Instance.SetScore(upScore,downScore,0);
		}



		config = ConfigData.Instance.GetLevelList()[id];
		ToatalScore = config.full_score;
		// The target shown is the winning score, e.g. full_score 5 gives 5/2+1 = 3, matching the
		// game-over test in GetGoal (3 > 5/2).
		GameUI.Instance.SetTargetScore(ToatalScore / 2 + 1);
		// The level config overrides whatever AI level the menu passed in the builder.
		builder.aiLevel = config.aiLevel;
		//设置障碍
		if(obstacle!=null){
			DestroyImmediate(obstacle);/*分解障碍*/
		}
		
		// Obstacle names of two characters or fewer count as no obstacle.
		if(config.obstacle!=null && config.obstacle.Length >2){
			obstacle =Resources.Load("Prefabs/Obstacles/"+config.obstacle) as GameObject;
			obstacle=Instantiate(obstacle) as GameObject;
			Vector3 obstaclePos = obstacle.transform.position;
			// The obstacle is pushed to z -0.333 before the obstacle manager reads it.
			obstaclePos.z = -0.333f;
			obstacle.transform.position = obstaclePos;
			Debug.LogWarning(obstacleManager==null);
			obstacleManager.InitObstacle(obstacle);
			
		}
		else{
			obstacle=null;
		}

		if(id!=levelId){
			levelId=id;
			
			if(border!=null){
				DestroyImmediate(border);
			}
			border =Resources.Load("Prefabs/New/Border/"+config.border) as GameObject;
			border=Instantiate(border) as GameObject;
			// Only direct border children that have children of their own get an FSWall.
			foreach(Transform trans in border.transform){
				if(trans.childCount>0){
					trans.gameObject.AddComponent<FSWall>();
				}
			}
			
			if(desktop!=null){
				DestroyImmediate(desktop);
			}
			// The desktop is chosen by the part of the border name after the first underscore, so
			// a border name a_b loads desktop_new_b; a border name with no underscore fails here.
			string[] table = config.border.Split('_');
			desktop =Resources.Load("Prefabs/New/Desktops/desktop_new_"+table[1]) as GameObject;
			desktop=Instantiate(desktop) as GameObject;
			
		}//这边到这个为desktop

		Vector3 defaultPos = new Vector3(0f, -2.5f, 0f);
		// handleUp doubles as the created-once marker, so paddles and puck are built on the first
		// load only and kept across levels.
		if (handleUp == null) {
			handleUp = Resources.Load("Prefabs/New/Paddles/Scene_01_handle_v10") as GameObject;
			handleUp = Instantiate(handleUp) as GameObject;
			handleUp.transform.position = new Vector3(0f, -4f, 0f);
			handleUp.AddComponent<FSHandle>().SetUp(true);
			handleUp.AddComponent<FSAiControl>();

			ItemShop ic = ConfigData.Instance.GetItemById(GameContext.Instance.current_paddle);
			handleDown = Resources.Load("Prefabs/Paddles/" + ic.pic_name) as GameObject;
			handleDown = Instantiate(handleDown) as GameObject;
			
			handleDown.AddComponent<SphereCollider>();
			FSShapeComponent s = handleDown.AddComponent<FSShapeComponent>();
			s.Density = 2;
			s.Restitution = 0;
			s.Friction = 1;
			s.SType = FarseerPhysics.Collision.Shapes.ShapeType.Circle;
			s.CollisionFilter = CollisionGroupDef.PresetFile;
			// The player paddle takes the AI paddle's collision group, and the puck takes the ball
			// prefab's, so collision filtering follows those templates.
			s.CollisionGroup = handleUp.GetComponent<FSShapeComponent>().CollisionGroup;

			handleDown.AddComponent<FSBodyComponent>().allowRotate = false;
			handleDown.transform.localEulerAngles = new Vector3(-90f, 0, 0);
			handleDown.transform.position = new Vector3(0f, 4f, 0f);

			handle = handleDown.AddComponent<FSHandle>();
			handle.SetUp(false);
			
			ItemShop ic2 = ConfigData.Instance.GetItemById(GameContext.Instance.current_puck);
			GameObject gball = Resources.Load("Prefabs/Pucks/" + ic2.pic_name) as GameObject;
			gball = Instantiate(gball) as GameObject;
			

			s = gball.AddComponent<FSShapeComponent>();
			s.Density = 1;
			s.Restitution = 0.8f;
			s.Friction = 0f;
			s.SType = FarseerPhysics.Collision.Shapes.ShapeType.Circle;
			s.CollisionFilter = CollisionGroupDef.PresetFile;
			s.CollisionGroup = ballPrefab.GetComponent<FSShapeComponent>().CollisionGroup;

			gball.AddComponent<FSBodyComponent>().allowRotate = false;
			gball.transform.localEulerAngles = new Vector3(-90f, 0, 0);
			gball.AddComponent<FSBall>();
			
			ball			= gball.GetComponent<FSBall>();
		}
		
		
	//以下是球的复原动作
		if (obstacle != null) {
			foreach (Transform child in obstacle.transform) {
				Vector3 offset = child.position - defaultPos;
				// If any obstacle child lies within 1.11 units of the puck's start at (0, -2.5),
				// the start moves 1.2 units along x once, and the loop stops at the first such
				// child.
				if(offset.magnitude < 1.11f) {
					defaultPos.x += 1.2f;
					break;
				}
			}
		}
		
		handle.Reset();
		handleUp.GetComponent<FSHandle>().Reset();
		ball.gameObject.SetActiveRecursively(true);
		ball.SetPos(defaultPos);
		ball.Reset();
		
		// The AI is refreshed after the puck and paddles are reset, so it starts from the new
		// positions.
		FSAiControl.Instance.UpdateAI();
	}
	
	public override void Replay() {
		ClearLastWin();	// 重玩清除上局胜利的记录
		
		// Replay reloads the same id with scores cleared; since the id is unchanged, border and
		// desktop stay.
		LoadLevel(levelId,true);
		FlurryLogger.Instance.Level_Play_Replay(levelId + 1);
	}

	public override void Next() {
		ClearLastWin();
		LoadLevel(levelId + 1, true);
	}
	
	public void Last() {
		ClearLastWin();
		LoadLevel(levelId-1,true);
	}

	public override bool GetGoal() {
		bool result = false;

		// A puck below y 0 means the upper side scored; result is true only when the bottom player
		// scores.
		if(ball.GetPos().Y < 0) { // 上方得分
			upScore ++;
		}
		else {
			downScore ++;
			result = true;
		}
		
		// With integer division and full_score 5, either side reaching 3 ends the match.
		gameover = upScore > ToatalScore/2 || downScore > ToatalScore/2;
		int totalReward = 0;
		if(!gameover) {		// 该回合结束
			StartCoroutine(DelayReplay());
		}
		else {
			LastWin = downScore > upScore;

			jalriNor.Unity.SingletonScript<SoundManager>.Instance.PlayEffect(LastWin? "fx_win" : "fx_lose", false);

			ReleaseWin(new Vector3(0f, upScore < downScore ? -groundSize : groundSize, 0f), Quaternion.LookRotation(new Vector3(0f, upScore < downScore ? 1 : -1, 0f)));
			if(LastWin) {	// 你胜利
				// Stars are 3 minus the goals conceded, e.g. winning 3–1 gives 2; a shutout adds
				// the extra reward on top of the normal one.
				int star = 3 - upScore;
				if(upScore == 0) {	// 完虐
					GameContext.Instance.coins += config.extr_reward;
					star = 3;
					totalReward += config.extr_reward;
				}
				GameContext.Instance.coins += config.reward;
				totalReward += config.reward;
				// Stored stars only rise, so a worse replay keeps the earlier best.
				if(config.stars < star) {
					config.stars = star;
				}
				ConfigData.Instance.UpdateLevel(config);

				if(levelId > GameContext.Instance.max_pass_level) {
					GameContext.Instance.max_pass_level = levelId;
				}
			}
			GameUI.Instance.GameOver(LastWin, totalReward);
			if(!LastWin) {
				FlurryLogger.Instance.Level_Failed(levelId + 1);
			}
		}
		// The goal particle goes to the side that conceded, rotated 180° when the bottom player
		// scored.
		ReleaseGoalParticle(new Vector3(0, !result ? -groundSize : groundSize, 0), Quaternion.Euler(0f, !result ? 0 : 180, 0f));
		GameUI.Instance.SetScore(upScore, downScore, ball.GetPos().Y > 0 ? -1 : 1);

		DoodlePlatform.Vibrator();

		
		jalriNor.Unity.SingletonScript<SoundManager>.Instance.PlayEffect("fx_goal", false);

		return gameover;
	}
	
	/// <summary>
	/// The round reload keeps the scores (clearScore is false), and the id is unchanged, so only
	/// obstacles, paddles and puck are reset.
	/// </summary>
	private IEnumerator DelayReplay() {
		StartCoroutine (Shine ());
		yield return new WaitForSeconds (1f);
		LoadLevel(levelId);
	}
	
	/// <summary>
	/// Keyboard shortcuts: R reloads the current level, the right and left arrows step levels.
	/// </summary>
	void Update() {
		if(Input.GetKeyUp(KeyCode.R)) {
			LoadLevel(levelId);
		}
		
		if(Input.GetKeyUp(KeyCode.RightArrow)) {
			Next();
		}
		
		if(Input.GetKeyUp(KeyCode.LeftArrow)) {
			Last ();
		}
	}
	
	public override void MovePlayer(int playerId,Vector2 screenPos,InputManager.MoveState state = InputManager.MoveState.Update)
	{
		// Only the bottom player is driven by input; the top paddle is left to FSAiControl.
		if(playerId==DownPlayerID){
			handle.MoveToPos(GetWorldPos(screenPos),state,1f);
		}
	}
	
	public override void ResetGame (bool isFirst)
	{
		handleUp.GetComponent<FSHandle>().ResetPosition();
		handle.ResetPosition();
	}
	
	public override Vector3 GetWorldPos(Vector2 screenPos) {
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		
		float t = -ray.origin.z / ray.direction.z;
		return ray.GetPoint(t);
	}
	
	/// <summary>
	/// A touch counts as the upper player's when it lands above y 0 on the table plane.
	/// </summary>
	public override bool isUpFinger(Vector2 vector2) {
		return GetWorldPos(vector2).y > 0;
	}
}
