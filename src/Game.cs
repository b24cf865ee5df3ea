/*
 * Runs one two-paddle puck match. Awake builds the scene from prefabs chosen by the current map
 * and by the player's selected paddle and puck. Start sets up AI or touch control and resets
 * positions, and MovePlayer turns screen touches into paddle moves kept on each player's half.
 * GetGoal updates the score, ends the match once one side passes half of ToatalScore, pays the
 * coin reward and starts WaitPlayBackOver. That coroutine pauses physics, may play a replay, then
 * either shows game over or serves the next point through DelayNewGame. Look-around mode freezes
 * time and physics while the camera moves.
 */
using UnityEngine;
using System.Collections;
using jalriNor.Unity;
using jalriNor.Excel;
using jalriNor.Cs;
using System;

public class Game : AbsGame
{

    public const string UpPlayerName = "Player_up";
    public const string DownPlayerName = "Player_down";
    public const string GroundName = "Ground";
    public const string BallName = "Ball";
    const int BASE_REWARD = 600;
    /// <summary>
    /// Indexed by AbsGame.builder.aiLevel, with entries only for levels 0 to 4. Example: level 2
    /// gives 600 * 1.2 = 720 coins.
    /// </summary>
    float[] REWARD_RATIO = new float[] { 1, 1, 1.2f, 1.2f, 1.3f };

    private static Game instance;
    /// <summary>
    /// Hides the base Instance; if read before Awake, it logs an error and still returns null.
    /// </summary>
    static public new Game Instance
    {
        get
        {
            if (instance == null)
            {
                Debug.LogError("Null game,not inited");
            }
            return instance;
        }
        set { instance = value; }
    }

    /// <summary>
    /// Fraction of the half-table depth at which each paddle starts; used by GetHandleInitPos.
    /// </summary>
    public float HandleInitYPercent;
    [HideInInspector]
    public Vector3 groundSize, gateSize;
	public GameObject gate;
	public GameObject planeShine;
	private GameObject handleUp, handleDown;
	private GameObject ground;
    [HideInInspector]
    public bool cameraReady;
	private bool isLookingAround;
    public Goal OnGoal;
    public GameStart OnStartGame;


    private float handleRadius, leftrightBound, upDownBound;
    private AiControl aicontrol;
    private HandleBlock handleDownBlock, handleUpBlock;
    private Ball ball;
    private CamraMove cameraMove;

    private bool isSkip;
    private static int count = 0;
    void Awake()
    {
        base.Awake();
        instance = this;

        string handleUpName, handleDownName, BallNAme, groundName, planeName
            , grounpShadowName, skyBoxName, lightName;

        var gamecontext = GameContext.Instance;
        var currMap = gamecontext.current_map;
        // Map ids ending in "3" or "2" pick scene-specific top paddles. On map 3 the bottom paddle
        // and the puck also come from the map; otherwise they follow the player's current
        // selection.
        var cur = ConfigData.Instance.GetGroupMap(gamecontext.current_map);
        skyBoxName = cur.border;
		groundName = cur.desktop;

        handleUpName = currMap.EndsWith("3")? "Scene_03_handle_v2" : currMap.EndsWith("2")? "Scene_02_handle_v1":"Scene_01_handle_v11";
		var currHandle = ConfigData.Instance.GetItemById(gamecontext.current_paddle);
        handleDownName = currMap.EndsWith("3") ? "Scene_03_handle_v1": currHandle.pic_name;
        var currpuck = ConfigData.Instance.GetItemById(gamecontext.current_puck);
        BallNAme = currMap.EndsWith("3") ? "Scene_03_puck_03" : currpuck.pic_name;

		planeName = cur.plane;
		grounpShadowName = cur.bottom;
		lightName = cur.lights;

		var skyBox = LoadObj("Borders", skyBoxName,true);
        if (skyBoxName.Equals("Scene_01_border"))
        {
            // This border's BorderColor is tinted from the AI level.
            skyBox.GetComponent<BorderColor>().InitColor(AbsGame.builder.aiLevel);
        }
		ground = LoadObj("Desktops", groundName);
		// The colliders added here are measured below to size the table and the paddle radius, so
		// they must exist before those bounds are read.
		ground.AddComponent<BoxCollider>();


		handleUp = LoadObj("Paddles", handleUpName,true);
		handleDown = LoadObj("Paddles", handleDownName,true);
		handleUp.AddComponent<SphereCollider>();
		handleDown.AddComponent<SphereCollider>();


        handleUpBlock = handleUp.AddComponent<HandleBlock>();
		handleDownBlock = handleDown.AddComponent<HandleBlock>();
        
		var ballobj = LoadObj("Pucks", BallNAme);
        ball = ballobj.AddComponent<Ball>();


        // Planes, bottom shadows and the shadow copies made in LoadObj are all loaded only when
        // IsHigherThan23 is true.
        if (AndroidManager.Instance.IsHigherThan23())
        {             
			LoadObj("Planes", planeName);

			var bottomobj = LoadObj("Bottoms", grounpShadowName);

			if (currMap.EndsWith("3"))
			{
				var shadowColor = bottomobj.renderer.material.color;
				shadowColor.a = 0.25f;
				bottomobj.renderer.material.color = shadowColor;
			}
		}

		LoadObj("Lights", lightName);




        // Renamed to the constant names because RestrictPos and GetHandleInitPos tell the paddles
        // apart by name.
        handleDown.name = DownPlayerName;
        handleUp.name = UpPlayerName;
        ballobj.name = BallName;

        ground.transform.position = Vector3.zero;

        groundSize = ground.GetComponent<BoxCollider>().bounds.size;
        gateSize = gate.GetComponent<BoxCollider>().bounds.size;
        handleRadius = handleDown.GetComponent<SphereCollider>().bounds.size.x / 2;

        // A paddle centre may reach the table edge minus one radius. Example: a 10-unit-wide table
        // and a 1-unit paddle give leftrightBound 4.5.
        leftrightBound = groundSize.x / 2 - handleRadius;
        upDownBound = groundSize.z / 2 - handleRadius;

        if (currMap.EndsWith("3"))
        {
            Camera.main.backgroundColor = new Color(160f / 255, 160f / 255, 160f / 255, 10f / 255);
        }

        // On the other path, the grandchildren of the Scene_01 border are destroyed, leaving only
        // its direct children.
        if (!AndroidManager.Instance.IsHigherThan23() && skyBoxName.Equals("Scene_01_border"))
        {
            foreach (Transform child in skyBox.transform)
            {
                foreach (Transform child2 in child)
                {
                    Destroy(child2.gameObject);
                }
            }
        }
        cameraMove = Camera.main.GetComponent<CamraMove>();
    }



    /// <summary>
    /// Loads the prefab at Prefabs/folder/id and instantiates it. When isShadow is set (never for
    /// Scene_03_border) and IsHigherThan23 is true, a second copy parented to the first gets a
    /// ShadowObject.
    /// </summary>
    GameObject LoadObj(string folder, string id, bool isShadow = false)
    {
        string path = "Prefabs/" + folder + "/" + id;
        GameObject g = Resources.Load(path) as GameObject;
        g = Instantiate(g) as GameObject;
        if (id.EndsWith("Scene_03_border"))
        {
            isShadow = false;
        }
        if (isShadow && AndroidManager.Instance.IsHigherThan23())
        {
            GameObject gg = Instantiate(g, g.transform.position, Quaternion.identity) as GameObject;
            gg.transform.parent = g.transform;
            gg.AddComponent<ShadowObject>();

        }
        return g;
    }

	void Start() {

		planeShine.SetActiveRecursively(false);

        // With levelId 1 an AiControl drives the top paddle; with levelId 2, MovePlayer lets
        // touches move it instead.
        if (AbsGame.builder.levelId == 1)
        {
            aicontrol =  handleUp.AddComponent<AiControl>();
        }
        handleUpBlock.SetAi(AbsGame.builder.levelId == 1);
        handleDownBlock.SetAi(false);
        ResetGame(true);
        // A match is won at one more than half of ToatalScore. Example: 7 gives 7 / 2 + 1 = 4,
        // matching the gameover test in GetGoal.
        GameUI.Instance.SetTargetScore(ToatalScore / 2 + 1);
    }

    public override void ResetGame(bool isfirst = false)
    {

        handleUpBlock.ResetPos();
        handleDownBlock.ResetPos();
        // The puck's serve position depends on LastWin: the bottom paddle's position when it is
        // true, the top paddle's otherwise.
        ball.ResetPos(isfirst, LastWin, LastWin ? handleDown.transform.position : handleUp.transform.position);
        if (OnStartGame != null)
        {
            OnStartGame();
        }
        SingletonScript<SoundManager>.Instance.PlayEffect(isfirst? "fx_start": "fx_replace",false);
        if (isfirst)
        {
            gameover = false;
        }
        // Physics resumes only after three yields (three frames), so it restarts after the reset
        // positions have been in place for those frames.
        StartCoroutine("DelayContinue");
        // Clears both finger queues, so fingers held across the reset do not keep driving a
        // paddle.
        InputManager.Instance.ResetAll();

    }

    IEnumerator DelayContinue()
    {
        yield return 1;
        yield return 1;
        yield return 1;
        PhysicSimulate.Instance.Contiue();
    }

    /// <summary>
    /// 限制player1,2 的位置
    /// </summary>
    /// 
    public Vector3 RestrictPos(Vector3 pos, string name)
    {

        bool isPlayerUp = name.Equals(UpPlayerName);

        pos.x = Mathf.Clamp(pos.x, -leftrightBound - 0.01f, leftrightBound + 0.01f);
        // The top paddle keeps z between 0 and upDownBound, the bottom one between -upDownBound
        // and 0, with 0.01 of slack at the outer edges.
        pos.z = Mathf.Clamp(pos.z, isPlayerUp ? 0 : -upDownBound - 0.01f, isPlayerUp ? upDownBound + 0.01f : 0);
        return pos;
    }

    public override void MovePlayer(int playerId, Vector2 screenPos, InputManager.MoveState state = InputManager.MoveState.Update)
    {
        // Touches are ignored after game over, before the camera reports ready, and while looking
        // around.
        if (gameover || !cameraReady || isLookingAround)
        {
            return;
        }

        var newPos = GetWorldPos(screenPos);

        // Shifts the touch point one radius toward the centre line: the top player toward smaller
        // z, the bottom player toward larger z.
        newPos.z += (playerId == UpPlayerID ? -1 : 1) * handleRadius;
        if (playerId == UpPlayerID)
        {

            // The top paddle follows touches only in levelId 2; in other levels touches on the top
            // half do not move it.
            if (AbsGame.builder.levelId == 2)
            {
                if (newPos.z < 0)
                {
                    newPos.z = 0;
                }
                handleUpBlock.MoveToPos(newPos, state);
            }
        }
        else if (playerId == DownPlayerID)
        {

            if (newPos.z > 0)
            {
                newPos.z = 0;
            }
            handleDownBlock.MoveToPos(newPos, state);

            // The bottom player's first move wakes an idle AI with a GameStart message.
            if (aicontrol != null && aicontrol.fsm != null && aicontrol.fsm.getCurrentState() is PlayerStates.IdleState)
            {
                aicontrol.Notify(FsmMessage.Type.GameStart);
            }

        }
    }

    internal override void FingerMove(Vector2 screenPos, InputManager.MoveState moveState)
    {
        if (isLookingAround)
        {
            cameraMove.LookAround(screenPos, moveState);
        }
    }

    public override bool GetGoal()
    {

        // The puck's z decides the scorer: at or above 0 the bottom player scores, below 0 the top
        // player scores.
        bool uppeople = ball.transform.position.z < 0;
        if (!uppeople)
        {
            downScore++;
        }
        else upScore++;

        int rewardCoin = 0;
        // Example with ToatalScore 7: the match ends when either score reaches 4.
        gameover = (upScore > ToatalScore / 2 || downScore > ToatalScore / 2);
        if (gameover)
        {
            AbsGame.LastWin = downScore > upScore;

            string result = AbsGame.LastWin ? "Win" : "Failed";

            switch (AbsGame.builder.aiLevel)
            {
                case 0:
                    FlurryLogger.Instance.Classic_Rookie(result);
                    break;
                case 1:
                    FlurryLogger.Instance.Classic_Easy(result);
                    break;
                case 2:
                    FlurryLogger.Instance.Classic_Normal(result);
                    break;
                case 3:
                    FlurryLogger.Instance.Classic_Hard(result);
                    break;
                case 4:
                    FlurryLogger.Instance.Classic_Insane(result);
                    break;
            }
            
            if (AbsGame.LastWin)
            {
                // difficulty_level only rises: beating AI level 2 with a stored value of 1 or 2
                // sets it to 3.
                if (GameContext.Instance.difficulty_level <= AbsGame.builder.aiLevel)
                {
                    GameContext.Instance.difficulty_level = AbsGame.builder.aiLevel + 1;
                }
                rewardCoin = (int)((BASE_REWARD) * REWARD_RATIO[AbsGame.builder.aiLevel]);
                // A winning margin above three adds 200 coins. Example: 4–0 at level 0 gives 600 +
                // 200 = 800, which is added to coins only when levelId is 1.
                if (downScore - upScore > 3)
                {
                    rewardCoin += 200;
                }

                if (AbsGame.builder.levelId == 1)
                {
                    GameContext.Instance.coins += rewardCoin;
                }
            }
        }


        // Runs on every goal; rewardCoin stays 0 unless this goal ended the match with a win.
        StartCoroutine(WaitPlayBackOver(AbsGame.LastWin, rewardCoin));
        if (OnGoal != null)
        {
            OnGoal();
        }
        DoodlePlatform.Vibrator();
        return gameover;
    }


    internal override void Skip()
    {
        isSkip = true;
        PhysicSimulate.Instance.HidePlayBackCamera();
    }

    IEnumerator WaitPlayBackOver(bool win, int reward)
    {
        // Same rule as GetGoal: a puck below z 0 means the top side scored, and the goal particles
        // face that end.
        bool upGoal = ball.transform.position.z < 0;
        isSkip = false;
        ReleaseGoalParticle(new Vector3(0,0,upGoal ? -groundSize.z/2 : groundSize.z/2), Quaternion.Euler(0, upGoal ? 0 : 180, 0));
        PhysicSimulate.Instance.Pause();
        yield return new WaitForSeconds(1);
        GameUI.Instance.ShowSKip(true);
        // The replay runs only when playback is enabled and PlayBack() returns true. Otherwise
        // playback is ended at once and the score is shown immediately.
        if (GameContext.Instance.playbackon && PhysicSimulate.Instance.PlayBack())
        {
            cameraReady = false;
            GameUI.Instance.SetScore(upScore, downScore, 0);
            // Waits frame by frame until the replay ends or Skip sets isSkip.
            while (PhysicSimulate.Instance.playBacking && !isSkip)
            {
                yield return 1;
            }
            ball.gameObject.SetActiveRecursively(false);
            if (!isSkip)
            {
                ReleaseGoalParticle(new Vector3(0, 0, upGoal ? -groundSize.z / 2 : groundSize.z / 2), Quaternion.Euler(0, upGoal ? 0 : 180, 0));
                yield return new WaitForSeconds(1.5f);
            }
            else
            {
                PhysicSimulate.Instance.PlayBackOver();
            }
            PhysicSimulate.Instance.HidePlayBackCamera();
            cameraReady = true;
            GameUI.Instance.SetScore(upScore, downScore, upGoal ? 1 : -1);
        }
        else
        {
            PhysicSimulate.Instance.PlayBackOver();
            GameUI.Instance.SetScore(upScore, downScore, upGoal ? 1 : -1);
        }

        StartCoroutine(Shine());

        // At game over it shows the win effect and the result screen; otherwise DelayNewGame
        // serves the next point after one second.
        if (gameover)
        {
            ReleaseWin(new Vector3(0, 0, win ? -groundSize.z / 2 : groundSize.z / 2), Quaternion.Euler(0, win ? 0 : 180, 0));
            SingletonScript<SoundManager>.Instance.PlayEffect(AbsGame.LastWin ? "fx_win" : "fx_lose", false);
            GameUI.Instance.GameOver(win, reward);

        }
        else
        {
            StartCoroutine(DelayNewGame());
        }
        GameUI.Instance.ShowSKip(false);

    }

    IEnumerator DelayNewGame()
    {
        yield return new WaitForSeconds(1);
        // When the bottom player scored (puck at z > 0), the top paddle's position is passed for
        // the serve; otherwise the bottom paddle's position is used.
        var downScored = ball.transform.position.z > 0;
        ball.ResetPos(false, downScored, !downScored ? handleDown.transform.position : handleUp.transform.position);
        if (OnStartGame != null)
        {
            OnStartGame();
        }
        PhysicSimulate.Instance.Contiue();
    }

    internal Vector3 GetHandleInitPos(HandleBlock playerBlock)
    {
        // Example: a ground depth of 20 and HandleInitYPercent 0.5 put the top paddle at z = 5 and
        // the bottom one at z = -5.
        return new Vector3(0, 0, (playerBlock.name.Equals(UpPlayerName) ? 1 : -1) * groundSize.z / 2 * HandleInitYPercent);
    }

    internal HandleBlock GetHandle(bool p)
    {
        return p ? handleUpBlock : handleDownBlock;
    }

    internal Ball GetBall()
    {
        return ball;
    }



    public override void Replay()
    {
        // Stops the replay and delay coroutines before the scores are cleared, so a pending point
        // cannot be served into the new match.
        StopAllCoroutines();
        if (PhysicSimulate.Instance.isPlayingBack())
        {
            cameraReady = true;
            GameUI.Instance.ShowSKip(false);
        }
        upScore = downScore = 0;
        GameUI.Instance.SetScore(0, 0, 0);
        ClearLastWin();
        ResetGame(true);
    }


    internal void CameraReady()
    {
        cameraReady = true;
    }


    public override Vector3 GetWorldPos(Vector2 screenPos)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        // Intersects the touch ray with the plane y = 0 at distance -origin.y / direction.y.
        // Example: origin y 10 and direction y -0.5 give distance 20.
        float rayDistance = -ray.origin.y / ray.direction.y;
        return ray.GetPoint(rayDistance);
    }

    public override bool isUpFinger(Vector2 vector2)
    {
        // The top player's half is where z > 0.
        return GetWorldPos(vector2).z > 0;
    }

    public override void Next()
    {

    }

    internal bool CanLookAround()
    {
        if (gameover || !cameraReady || PhysicSimulate.Instance.isPlayingBack())
        {
            return false;
        }
        return true;
    }

    internal void LookAround()
    {
        isLookingAround = true;
        // A timeScale of 0 freezes Unity time and Pause stops the physics simulation. LookOver
        // undoes both and then calls cameraMove.NewPos.
        Time.timeScale = 0;
        PhysicSimulate.Instance.Pause();
    }

    internal void LookOver()
    {
        isLookingAround = false;
        Time.timeScale = 1;
        PhysicSimulate.Instance.Contiue();
        cameraMove.NewPos();
    }

	internal bool IsLookingAround() {
		return isLookingAround;
	}

    public delegate void GameStart();
    public delegate void Goal();
}
