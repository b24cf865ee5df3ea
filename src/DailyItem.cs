/*
 * One cell of the daily login reward row. DailyUI calls initShow with the cell's reward config and
 * day index. initShow pays today's reward once per calendar day, then paints the cell as claimed,
 * today or upcoming. Start must run first, because it caches the child widgets that initShow and
 * the helpers use. The paid state is kept in GameContext fields, so a repeated call on the same
 * day pays nothing.
 */
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;

public class DailyItem : MonoBehaviour
{

    private UISprite btn;
    private UISprite icon;
    private UISprite gotTag;
    private UILabel lb;
    public UISprite otherCoin;
    private DaliyReward config;
    private UISprite lbName;
    /// <summary>
    /// Day of year and year of the last login, worked out in initShow.
    /// </summary>
    private int nowD;
    private int nowY;
    private int index;
    // Use this for initialization
    void Start()
    {
        btn = GetComponent<UISprite>();
        icon = transform.FindChild("Icon").gameObject.GetComponent<UISprite>();
        gotTag = transform.FindChild("Got").gameObject.GetComponent<UISprite>();
        lb = transform.FindChild("Lb_Coin").gameObject.GetComponent<UILabel>();
        if (transform.FindChild("Name") != null)
            lbName = transform.FindChild("Name").gameObject.GetComponent<UISprite>();
    }

    public void Clicked()
    {
    }

    /// <summary>
    /// Replays the stamp effect. It reuses an existing TweenScale after resetting it and shrinks
    /// the tag from 6x to normal size over 0.7 seconds.
    /// </summary>
    private void GotAnim()
    {
        TweenScale ts = null;
        ts = gotTag.GetComponent<TweenScale>();
        if (ts == null)
        {
            ts = gotTag.gameObject.AddComponent<TweenScale>();
        }
        else
        {
            ts.ResetToBeginning();
        }
        ts.duration = 0.7f;
        ts.from = new Vector3(6f, 6f, 1f);
        ts.to = new Vector3(1f, 1f, 1f);
        ts.method = UITweener.Method.EaseOut;
        ts.PlayForward();
    }

    public void initShow(DaliyReward config, int index)
    {
        int day = GameContext.Instance.continuous_log;
        this.config = config;
        this.index = index;
        long lastTick;
        // A timestamp shorter than four characters counts as 0, which is the 1970 epoch. Otherwise
        // the string is read as seconds since 1970-1-1.
        if (GameContext.Instance.last_log_time.Length < 4)
        {
            lastTick = 0;
        }
        else
        {
            lastTick = long.Parse(GameContext.Instance.last_log_time);
        }
        System.DateTime nowTime = System.DateTime.Parse("1970-1-1").AddSeconds(lastTick);
        nowD = nowTime.DayOfYear;
        nowY = nowTime.Year;
        // Only the cell for the current streak day pays, and only if the stored claim day and year
        // differ from the last login's. Writing them below stops a second payout that day.
        if (index == GameContext.Instance.continuous_log - 1)
        {
            if (GameContext.Instance.lastgotday != nowD || GameContext.Instance.lastgotyear != nowY)
            {
                // Cells 1 and 6 give an item. If the item is already owned, the coin amount is
                // paid instead. Otherwise the item is granted and its grant day is saved as the
                // ball day for ids starting with paddle, or as the map day for any other id.
                if (index == 1 || index == 6)
                {
                    if (ConfigData.Instance.HasItem(config.reward_id))
                    {
                        GameContext.Instance.coins += config.reward_num;
                    }
                    else
                    {
                        ConfigData.Instance.GotItem(config.reward_id);
                        if (SkinUI.Instance != null)
                        {
                            SkinUI.Instance.RefillTables();
                        }
                        if (config.reward_id.StartsWith("paddle"))
                        {
                            GameContext.Instance.got_free_ball_day = nowD;
                        }
                        else
                        {
                            GameContext.Instance.got_free_map_day = nowD;
                        }
                    }

                }
                else
                {
                    GameContext.Instance.coins += config.reward_num;
                }
                UIManager.Instance.RefreshCoin();
                GameContext.Instance.lastgotday = nowD;
                GameContext.Instance.lastgotyear = nowY;
                SoundManager.Instance.PlayEffect("fx_login", false);
                SetGot();
                btn.spriteName = "day_today";
                GotAnim();
            }
        }

        switch (index)
        {
            case 1:
            case 6:
                // For item cells the count is hidden when the item is not owned. It is also hidden
                // when nowD equals the grant day plus (streak minus index minus one). For example,
                // index 1 with streak 2, granted on day 100 and now on day 100, hides it and shows
                // otherCoin and Name instead.
                int theday = index == 1 ? GameContext.Instance.got_free_ball_day : GameContext.Instance.got_free_map_day;
                int offset = index + 1;
                bool CouldShow;
                if (ConfigData.Instance.HasItem(config.reward_id))
                {
                    if (theday != 0 && nowD == theday + (day - offset))
                    {
                        CouldShow = false;
                    }
                    else
                    {
                        CouldShow = true;
                    }
                }
                else
                {
                    CouldShow = false;
                }
                icon.enabled = CouldShow;
                lb.enabled = CouldShow;
                if (otherCoin != null)
                {
                    otherCoin.enabled = !CouldShow;
                    if (lbName != null)
                    {
                        lbName.enabled = !CouldShow;
                    }
                }
                lb.text = CouldShow ? ("x" + config.reward_num) : string.Empty;
                break;
            default:
                lb.text = "x" + config.reward_num;
                break;
        }
        // Cells before today show as claimed. Today's cell also gets the day_today sprite, and
        // later cells are greyed as coming.
        if (index == day - 1)
        {
            SetGot();
            btn.spriteName = "day_today";
        }
        else if (index < day - 1)
        {
            SetGot();
        }
        else
        {
            SetComing();
        }
    }

    /// <summary>
    /// Greys every child widget, then sets the background back to white so only the contents look
    /// inactive.
    /// </summary>
    private void SetComing()
    {
        foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
        {
            w.color = Color.gray;
        }
        btn.color = Color.white;
        btn.spriteName = "day_wei";
        gotTag.enabled = false;
    }

    private void SetGot()
    {
        gotTag.enabled = true;
        foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
        {
            w.color = Color.white;
        }
        btn.spriteName = "day_yi";
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Replays the stamp only on today's cell.
    /// </summary>
    internal void ReClicked()
    {
        if (index == GameContext.Instance.continuous_log - 1)
        {
            GotAnim();
        }
    }
}
