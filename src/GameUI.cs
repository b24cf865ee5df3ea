/*
 * In-match HUD controller. It owns the score board, the goal banner, the pause, win, lose and
 * two-player result panels, the settings toggles and the rate prompt. Button presses arrive
 * through the onHandleAction event of UIActionHandler, which Start subscribes to and OnDestroy
 * removes, and onHandle dispatches them by control name. Pausing works through Time.timeScale,
 * which Reset and Quit set back to 1. Game code reaches the HUD through the static Instance set in
 * Awake and calls SetScore, GameOver, ShowSKip and ShowRate.
 */
using UnityEngine;
using System.Collections;
using yX.UI;
using yX.Unity;
using jalriNor.Cs;
using System.Collections.Generic;

public class GameUI : MonoBehaviour
{
    /// <summary>
    /// 两边分值
    /// </summary>
    public UILabel lbUpScore, lbDownScore;

    /// <summary>
    /// 球门
    /// </summary>
    public GameObject goal;

    /// <summary>
    /// 计分板指针
    /// </summary>
    public GameObject pointer;

    /// <summary>
    /// 暂停面板
    /// </summary>
    public GameObject pnPause;

    /// <summary>
    /// 赢面板
    /// </summary>
    public GameObject pnWin;

    /// <summary>
    /// 输面板
    /// </summary>
    public GameObject pnLose;

    /// <summary>
    /// 声音按钮
    /// </summary>
    public UISprite sound;

    /// <summary>
    /// 震动按钮
    /// </summary>
    public UISprite vibrate, playback;

    /// <summary>
    /// 实例
    /// </summary>
    public static GameUI Instance;

    /// <summary>
    /// 唯一绑定
    /// </summary>
    public GameObject pnTop;

    /// <summary>
    /// 奖励图片
    /// </summary>
    public UIWidget gpReward;

    /// <summary>
    /// 奖励标签
    /// </summary>
    public UILabel lbReward,lbTarget;

    /// <summary>
    /// Optional in the scene; Start and ShowSKip check it for null.
    /// </summary>
    public GameObject gpSkip;

    /// <summary>
    /// 探视按钮
    /// </summary>
    public UISprite btnLookAround;

    /// <summary>
    /// 探视中的手指图片
    /// </summary>
    public GameObject imFinger;

    public RateUI pnRate;

    /// <summary>
    /// Anchors moved up in the two-player layout set in Start.
    /// </summary>
    public UIAnchor A,B,C;

    /// <summary>
    /// Scores from the previous SetScore call, used to tell which side changed.
    /// </summary>
    private int lastUp;
    private int lastDown;

    void Awake()
    {
        // Set in Awake so that game scripts can reach this HUD from their own Start.
        Instance = this;
    }
	// Use this for initialization
	void Start ()
    {
        // Hides all panels and restores normal time before the settings sprites and the 0:0 score
        // are drawn.
        Reset();
        UpdateBtns();
        UIActionHandler.Instance.onHandleAction += onHandle;
        SetScore(0, 0);
        pnTop.SetActiveRecursively(false);
        if (gpSkip != null)
        {
            gpSkip.SetActiveRecursively(false);
        }
        pnRate.Hide();


        // Two-player layout (levelId 2): the anchors are allowed to run again with a y offset of
        // 3. A coroutine turns runOnlyOnce back on after two frames, so the new offset is applied
        // before the anchors freeze again.
        if (AbsGame.Instance is Game && AbsGame.builder.levelId == 2)
        {
            A.runOnlyOnce = false;
            B.runOnlyOnce = false;
            C.runOnlyOnce = false;
            A.relativeOffset.y = B.relativeOffset.y = C.relativeOffset.y = 3f;
            StartCoroutine(DelayAnchorsRunOnce());
            lbAllScore.enabled = true;
        }
        else
        {
            lbAllScore.enabled = false;
        }

        
    }

    IEnumerator DelayAnchorsRunOnce()
    {
        yield return 1;
        yield return 1;

        A.runOnlyOnce = true;
        B.runOnlyOnce = true;
        C.runOnlyOnce = true;
    }

    public void SetTargetScore(int t)
    {
        // For example, 5 gives 5 GOALS TO WIN.
        lbTarget.text = (t + " goals to win").ToUpper();
    }

    /// <summary>
    /// 监听按钮点击事件
    /// </summary>
    public bool onHandle(UIAction uiAction, string actionValue, UIEvent uiEvent)
    {   
        // Every recognised control plays the button sound. Unknown names return early without it,
        // and the method returns false in all cases.
        bool shouldShowSount = true;
        switch (uiEvent.name)
        {
            // Both controls toggle the pause state.
            case "Btn_Pause":
            case "Btn_4_Resume":
                Pause();
                break;
            case "Btn_Replay":
                Replay();
                break;
            case "Btn_Quit":
            case "Btn_5_Quit":
                Quit();
                // Leaving plays a video ad with a placement id and registers the DoodleListener
                // callback for it.
                Adunion4Unity.Instance.ShowVideoAd("31");
                AdVedioCallBack.Instance.SetCallback(new System.Action(DoodleListener.instance.VideoCallBack));
                break;
            case "Btn_Win_Quit":
                // In a level game the win panel leads on to the next level instead of back to the
                // menu.
                if (AbsGame.Instance is LevelGame)
                {
                    pnWin.SetActiveRecursively(false);
                    AbsGame.Instance.Next();
                }
                else
                {
                    Quit();
                    Adunion4Unity.Instance.ShowVideoAd("32");
                    AdVedioCallBack.Instance.SetCallback(new System.Action(DoodleListener.instance.VideoCallBack));
                }
                break;
            // Each settings toggle flips its GameContext flag and redraws the overlay sprites.
            case "Btn_1_Sound":
                GameContext.Instance.soundon = !GameContext.Instance.soundon;
                UpdateBtns();
                break;
            case "Btn_2_Vibrate":
                GameContext.Instance.vibrateon = !GameContext.Instance.vibrateon;
                UpdateBtns();
                break;
            case "Btn_3_PlayBack":
                GameContext.Instance.playbackon = !GameContext.Instance.playbackon;
                UpdateBtns();
                break;
            case "Btn_Skip":
                AbsGame.Instance.Skip();
                gpSkip.SetActiveRecursively(false);
                break;
            case "Btn_LookAround":
                // Look-around only exists in Game. The button switches between looking, with the
                // finger hint shown, and the normal view, and it starts looking only when
                // CanLookAround allows it.
                if (AbsGame.Instance is Game)
                {
                    Game game = (Game)AbsGame.Instance;
                    if (game.IsLookingAround())
                    {
                        game.LookOver();
                        btnLookAround.spriteName = "btn_cemar";
                        imFinger.SetActiveRecursively(false);
                    }
                    else if(game.CanLookAround())
                    {
                        imFinger.SetActiveRecursively(true);
                        game.LookAround();
                        btnLookAround.spriteName = "btn_ok";
                    }
                }
                break;
            case "Btn_Rate":
                pnRate.Hide();
                AppHelper.Rate("com.example.hockey");
                break;
            default:
                return false;
        }
        if (shouldShowSount)
        {
            SoundManager.Instance.PlayEffect("fx_button", false);
        }
        return false;
    }

    /// <summary>
    /// 更新按钮请款
    /// </summary>
    private void UpdateBtns()
    {
        // Each overlay sprite is visible while its setting is off.
        sound.enabled = !GameContext.Instance.soundon;
        vibrate.enabled = !GameContext.Instance.vibrateon;
        playback.enabled = !GameContext.Instance.playbackon;
    }

    /// <summary>
    /// 重玩
    /// </summary>
    private void Replay()
    {
        Reset();
        AbsGame.Instance.Replay();
    }

    /// <summary>
    /// Returns the HUD to its in-play state: panels and goal hidden, time running, feature view and
    /// top panel hidden.
    /// </summary>
    private void Reset()
    {
        pnLose.SetActiveRecursively(false);
        pnWin.SetActiveRecursively(false);
        pnPause.SetActiveRecursively(false);
        TwoGameOver.SetActiveRecursively(false);
        goal.active = false;
        Time.timeScale = 1;
        DoodlePlatform.HideFeatureview();
        ShowTop(false);
    }

    public void OnDestroy()
    {
        UIActionHandler.Instance.onHandleAction -= onHandle;
    }

    /// <summary>
    /// 显示或隐藏顶部
    /// </summary>
    /// <param name="flag"></param>
    public void ShowTop(bool flag = true)
    {
        pnTop.SetActiveRecursively(flag);
    }

	// Update is called once per frame
	void Update ()
    {
        // esc监听
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Back-key priority: ads or the top panel close first, then the rate prompt. After
            // that, an open end panel quits; otherwise pause toggles.
            if (DoodlePlatform.IsFullScreenShowing() || DoodlePlatform.IsFullScreenSmallIsShowing() || pnTop.active)
            {
                DoodlePlatform.HideAds();
            }
            else
            {
                if (pnRate.IsShowing())
                {
                    pnRate.Hide();
                    return;
                }
                if (pnWin.active || pnLose.active || TwoGameOver.active)
                {
                    Quit();
                }
                else
                {
                    Pause();
                }
            }
        }
	}

    /// <summary>
    /// 暂停游戏
    /// </summary>
    public void Pause()
    {
        // Toggles the pause panel. Opening it also plays a sound, shows the feature view and shows
        // a full-screen ad.
        if (pnPause.active)
        {
            pnPause.SetActiveRecursively(false);
            DoodlePlatform.HideFeatureview();
        }
        else
        {
            pnPause.SetActiveRecursively(true);
            SoundManager.Instance.PlayEffect("fx_pause", false);
            DoodlePlatform.ShowFeatureview();
            Adunion4Unity.Instance.ShowFullScreenAd("23");
        }
        // Time stops exactly while the pause panel is up.
        Time.timeScale = pnPause.active ? 0 : 1;
    }

    /// <summary>
    /// 退出
    /// </summary>
    public void Quit()
    {
        // Time is restarted before the main scene loads, and the two flags tell the main UI which
        // mode was left.
        Time.timeScale = 1;
        Loading.Load(Loading.GOTO_MAIN);
        UIManager.BackFromLevel = AbsGame.Instance is LevelGame;
        UIManager.BackFromPlay = AbsGame.Instance is Game;
    }

    /// <summary>
    /// 设置计分板分值
    /// </summary>
    /// <param name="up">上边分值</param>
    /// <param name="down">下边分值</param>
    public void SetScore(int up, int down, int showGoal = 0)
    {
        // At 0:0 the pointer is hidden. Otherwise it moves only when a score has changed. For
        // example, going from 0:0 to 0:1 leaves up unchanged, so the pointer sits at x 0.13 with
        // no rotation. Going from 1:1 to 2:1 puts it at 0.89, turned 180 degrees.
        if (up == 0 && down == 0 && up == 0)
        {
            pointer.active = false;
        }
        else
        {
            pointer.active = true;
            if (lastUp != up || lastDown != down)
            {
                bool upScored = lastUp == up;
                pointer.GetComponent<UIAnchor>().relativeOffset.x = upScored ? 0.13f : 0.89f;
                Vector3 tempAngle = Vector3.zero;
                tempAngle.y = upScored ? 0 : 180;
                pointer.transform.localEulerAngles = tempAngle;
                lastDown = down;
                lastUp = up;
            }
        }
        lbUpScore.text = "" + up;
        lbDownScore.text = "" + down;


        lbAllScore.text = up + " : " + down;

        // A nonzero showGoal also starts the goal banner; its sign chooses the banner position.
        if (showGoal != 0)
        {
            StartCoroutine(ShowGoal(showGoal));
        }
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    /// <param name="win">生输标志</param>
    public void GameOver(bool win, int reward)
    {
        // The ad is requested at once, while the result panels wait 1.5 seconds of scaled time in
        // DelayShowGameOver.
        Adunion4Unity.Instance.ShowFullScreenAd("19");        
        StartCoroutine(DelayShowGameOver(win, reward));
    }

    IEnumerator DelayShowGameOver(bool win, int reward)
    {
        yield return new WaitForSeconds(1.5f);
        // Two-player games use one shared result panel: win true gives the bottom half the win
        // sprite and the top half the lose sprite.
        if ((AbsGame.Instance is Game) && AbsGame.builder.levelId == 2)
        {
            TwoGameOver.SetActiveRecursively(true);
            upOver .spriteName = win ? "img_lose" : "img_win";
            downOver.spriteName = win ? "img_win" : "img_lose";
        }
        else if (win)
        {
            pnWin.SetActiveRecursively(true);
            lbReward.text = "" + reward;
            if (AbsGame.Instance is LevelGame)
            {
                // Level games blank the reward when levelId is outside the configured level list.
                if (LevelGame.levelId >= 0 && LevelGame.levelId < ConfigData.Instance.GetLevelList().Count)
                {
                    lbReward.text = "" + reward;
                }
                else
                {
                    lbReward.text = "";
                }
            }
        }
        else
        {
            pnLose.SetActiveRecursively(true);
        }
        // The game is told about the end only after the panel is shown.
        AbsGame.Instance.GameOver();
    }

    /// <summary>
    /// 显示球门
    /// </summary>
    /// <param name="ud">指示上边下边</param>
    private IEnumerator ShowGoal(int ud)
    {
        // A negative ud places the banner at y 0.35, and any other value at 0.7. The banner stays
        // invisible for 0.5 seconds, is turned 180 degrees when ud is 1, and hides after one more
        // second.
        goal.GetComponent<UIAnchor>().relativeOffset.y = ud < 0 ? 0.35f : 0.7f;
        goal.GetComponent<UISprite>().enabled = false;
        goal.active = true;
        yield return new WaitForSeconds(0.5f);
        goal.GetComponent<UISprite>().enabled = true;
        Vector3 temp = Vector3.zero;
        temp.z = ud == 1 ? 180 : 0;
        goal.transform.localEulerAngles = temp;
        yield return new WaitForSeconds(1f);
        goal.active = false;
    }

    internal void ShowSKip(bool flag)
    {
        if (gpSkip != null)
        {
            gpSkip.SetActiveRecursively(flag);
        }
    }

    internal void ShowRate()
    {
        pnRate.Show();
    }

    /// <summary>
    /// Score label, enabled only in the two-player layout, that shows both scores as up : down.
    /// </summary>
    public UILabel lbAllScore;
    /// <summary>
    /// Shared result panel used instead of the win and lose panels in two-player games; Escape
    /// treats it the same way as those panels.
    /// </summary>
    public GameObject TwoGameOver;
    public UISprite upOver, downOver;
}
