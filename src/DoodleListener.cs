/*
 * Receives platform callbacks through UnityHandler events, subscribed in Start and removed in
 * OnDestroy: completed purchases, server time and video-ad status. It applies their effects to
 * GameContext. Coin packs 0–5 add the amount from the CashShop row with the same index, and id 6
 * grants the bundle of items in SpecialUI.idArray. The server-time handler keeps a login streak
 * counted in days.
 */
using UnityEngine;
using jalriNor;
using System.Collections.Generic;
using jalriNor.Cs;
using jalriNor.Excel;

public class DoodleListener : MonoBehaviour
{
    public const int Special_Index = 6;
	string[] dollars = { "Coin1.99","Coin4.99","Coin9.99","Coin19.99","Coin49.99","Coin99.99"};
    /// <summary>
    /// Indexed by purchase ids 0–5 to name the pack in the coin-purchase log event.
    /// </summary>
    string[] types = { "1.99", "4.99", "9.99", "19.99", "49.99", "99.99" };
    private const long DAY_SECOND = 60 * 60 * 24;
    private List<CashShop> cashPriceList;
    public static DoodleListener instance;

    // Use this for initialization
    void Start()
    {
        instance = this;
        UnityHandler.Instance.onPurchaseSuccess += OnPurchaseSuccess;
        UnityHandler.Instance.onGetServerTime += OnGetServerTime;
        UnityHandler.Instance.onHandle += OnHandle;
        // Cached once; OnPurchaseSuccess indexes it directly by purchase id, so it needs at least
        // six rows.
        cashPriceList = ConfigData.Instance.GetCashShopList();
    }

    public void OnDestroy() {
        UnityHandler.Instance.onPurchaseSuccess -= OnPurchaseSuccess;
        UnityHandler.Instance.onGetServerTime -= OnGetServerTime;
        UnityHandler.Instance.onHandle -= OnHandle;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnPurchaseSuccess(int id)
    {
        switch (id)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                GameContext.Instance.coins += cashPriceList[id].num;
                FlurryLogger.Instance.Coins_Purchase(types[id]);
                break;
            case Special_Index:
                var ids = SpecialUI.idArray;
                // An item already owned is paid out as its price in coins instead of being granted
                // again.
                foreach (var s in ids)
                {
                    var item = ConfigData.Instance.GetItemById(s);
                    if (item.got)
                    {
                        GameContext.Instance.coins += item.price;
                    }
                    else
                    {
                        ConfigData.Instance.GotItem(s);
                    }
                }
                if (SkinUI.Instance != null)
                {
                    SkinUI.Instance.RefillTables();
                }
                if (UIManager.Instance != null)
                {
                    UIManager.Instance.SpecialBuyed();
                }
                FlurryLogger.Instance.LimitedOffer_Purchase();
                // Moves first_run_time 90000 seconds into the past, so GetSpecialLeftTime returns
                // 86400 - 90000 = -3600 and the window it measures is already over.
                GameContext.Instance.first_run_time = (ConfigData.Instance.GetNowSecond()-90000)+"";
                break;
        }
        if (UIManager.Instance != null)
        {
            UIManager.Instance.RefreshBuy();
        }
        // Every id except 0 turns on ad_free, including the special bundle 6.
        if (id > 0)
        {
            GameContext.Instance.ad_free = true;
        }
    }


    public void OnGetServerTime(long time)
    {
        // A stored time shorter than five characters is treated as no previous login.
        if (GameContext.Instance.last_log_time.Length < 5)
        {
            GameContext.Instance.last_log_time = "0";
        }

        if (UIManager.Instance != null)
        {
            UIManager.Instance.GotServerTime();
        }
        UIManager.ServerTimeGot = true;
        long last_log = long.Parse(GameContext.Instance.last_log_time);
        long dvalue = time - last_log;
        // Less than a day since the last counted login changes nothing. last_log_time is also left
        // as it was, so the next day is measured from that earlier login.
        if (last_log != 0 && dvalue < DAY_SECOND)
        {
            return;
        }

        // A first login, a gap over two days, or a time earlier than the stored one restarts the
        // streak at 1. Otherwise the streak grows by one up to 7 and goes back to 1 after that.
        // Example: last_log 1000 and time 101000 give dvalue 100000, between one and two days, so
        // a streak of 3 becomes 4.
        if (last_log == 0 || dvalue > DAY_SECOND * 2 || dvalue < 0)
        {
            GameContext.Instance.continuous_log = 1;
        }
        else
        {

            if (GameContext.Instance.continuous_log < 7)
            {
                GameContext.Instance.continuous_log++;
            }
            else
            {
                GameContext.Instance.continuous_log = 1;
            }
        }
        GameContext.Instance.last_log_time = time + "";
    }

    public void OnHandle(UnityHandler.Message message)
    {
        if (VideoAdManager.Instance != null && (message == UnityHandler.Message.VideoAdReceived || message == UnityHandler.Message.VideoFailed))
        {
            VideoAdManager.Instance.UpdateStatus(message == UnityHandler.Message.VideoAdReceived);
        }
    }

    public void PayCallBack(int payId, string payStr)
    {
        // Goes to the same handler as the UnityHandler event, so payId uses the same 0–6
        // numbering.
        OnPurchaseSuccess(payId);

    }

    public void VideoCallBack()
    {
        GameContext.Instance.coins += 200;
    }
}
