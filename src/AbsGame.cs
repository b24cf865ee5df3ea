/*
 * Base component for a paddle-and-puck table game that holds the state and effects shared by the
 * game modes and leaves the round logic to subclasses through virtual hooks. Static fields (player
 * IDs, the menu's GameBuilder, the last-win flag) outlive any one instance, so the menu can set
 * them before the game scene starts. Awake builds the start light under this object, sizes the
 * border collider from the chassis depth and sets up vibration, so a subclass's Awake must call
 * it. Subclasses call ReleaseGoalParticle, ReleaseWin and GameOver when scoring ends a round or a
 * match.
 */
using UnityEngine;
using System.Collections;

public class AbsGame : ComponentSingleton<AbsGame> {
	public static int DownPlayerID   = 0;
	public static int UpPlayerID     = 1;
	public static int LastWinPlayerID= 1;
	
	public static GameBuilder builder;
	public static bool LastWin = false;
	
	public static int NowModel;
	public static int MaxTime = 300;
	
	
	public float safeBound = 13;
	
	public GameObject[] borders;
	public GameObject   winParticle;
	public GameObject   goalParticle;
	public GameObject   border;
	public Border startLightBorder;
	
	protected bool dontChangeHander = false;
	
	public int downScore;
	public int upScore;
	public GameObject startLight;
	
	protected bool isTimeOut;
	protected int downLastWin;
	protected int allLevelTime = 0;
	protected int levelTime = 0;
	private GameObject particle;
	protected bool gameover;
	
	public int ToatalScore {
		get;
		set;
	}

	protected void Awake() {
		
		ToatalScore = 3;
		
		// The start light is parented to this object and placed 11.8 units along local z, so it
		// moves with the game root.
		startLight = Instantiate(Resources.Load("Prefabs/Start Light/Start Light")) as GameObject;
		float size = GameObject.Find("Chassis").transform.localScale.z;

		border = GameObject.Find ("Border");
		// The collider's y extent follows the chassis z scale, so the border matches the table
		// depth whatever the chassis scale is.
		border.GetComponent<BoxCollider>().size = new Vector3(12.2f, size, 24.8f);

		startLight.transform.parent = transform;
		startLight.transform.localPosition=new Vector3(0f, 0f, 11.8f);
		startLight.transform.localScale = new Vector3(1.4f, .2f, 1.4f);
		startLightBorder = startLight.GetComponent<Border>();

		DoodlePlatform.InitVibrator();
	}
	
	/// <summary>
	/// The particle is attached to the main camera, 40 units in front of it, so it stays in view;
	/// with no main camera it stays where it was created.
	/// </summary>
	public void ReleaseWin(Vector3 pos,Quaternion rot){
		if(winParticle){
			GameObject	p =Instantiate(winParticle) as GameObject;
			if(Camera.main != null) {
				p.transform.parent		= Camera.main.transform;
				p.transform.localPosition	= new Vector3(0f, 0f, 40f);
				p.transform.localRotation	= Quaternion.identity;
			}
		}
	}
	
	public void ReleaseGoalParticle(Vector3 pos ,Quaternion rot) {
		if(goalParticle == null) {
			return;
		}
		// Shine runs as a coroutine, so the flash starts and ends without delaying the particle
		// setup below.
		StartCoroutine (Shine ());

		float size = GameObject.Find("Chassis").transform.localScale.z / 2;

		// One goal particle is created lazily and reused; Clear before Play restarts it even if
		// the previous burst is still running.
		if (particle == null) {
			particle = Instantiate(goalParticle) as GameObject;
			particle.name = goalParticle.name;
		}

		// The y offset of half the chassis depth points one way for z > 0 and the other otherwise,
		// e.g. a position with z 0 is lifted by +size.
		particle.transform.position = pos + new Vector3(0f, pos.z > 0 ? -size : +size, 0f);
		particle.transform.localRotation = rot;
		particle.SetActive(true);
		particle.particleSystem.Clear();
		particle.particleSystem.Play();
	}

	public IEnumerator Shine() {
		// The integer overload of Random.Range excludes its upper bound, so the flash index is 1
		// to 7; index 0 after 0.1 s turns the flash off.
		Border.Shine(Random.Range(1, 8));
		yield return new WaitForSeconds (0.1f);
		Border.Shine(0);
	}
	
	public virtual void Replay() {
		
	}
	
	public virtual void Next() {
		
	}
	
	public virtual bool GetGoal() {
		return false;
	}
	
	public virtual void MovePlayer(int playerId,Vector2 screenPos,InputManager.MoveState state=InputManager.MoveState.Update) {
		
	}
	
	public virtual void TimeOut() {
		
	}
	
	public virtual bool isUpFinger(Vector2 vector2) {
		return false;
	}
	
	public virtual void ResetGame(bool isFirst) {
		
	}
	
	public virtual Vector3 GetWorldPos(Vector2 screenPos) {
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		
		// t is the ray distance at which z reaches 0, so the result lies on the z = 0 plane; e.g.
		// origin z -10 and direction z 0.5 give t 20.
		float t = -ray.origin.z / ray.direction.z;
		return ray.GetPoint(t);
	}

	public void ClearLastWin() {
		LastWin = false;
	}

	internal virtual void Skip() {
		
	}
	
	internal virtual void FingerMove(Vector2 screenPos, InputManager.MoveState moveState) {
		
	}

	/// <summary>
	/// Called once the result panel shows; the rate panel opens after the first game over only.
	/// </summary>
	public void GameOver() {
		// The flag is set before the panel opens, so later game overs skip it.
		if (!GameContext.Instance.rated) {
			GameContext.Instance.rated = true;
			GameUI.Instance.ShowRate();
		}
	}

	/// <summary>
	/// What the menu asks for: levelId is 1 against the AI or 2 for two players in a classic game,
	/// and the level's index in a challenge level.
	/// </summary>
	public class GameBuilder {
		public int aiLevel;
		public int levelId;

		/// <summary>
		/// Only aiLevel and levelId are kept.
		/// </summary>
		public GameBuilder(bool isLevel, int aiLevel, int levelId) {
			this.aiLevel = aiLevel;
			this.levelId = levelId;
		}
	}

}
