/*
 * Shop entry for a paddle or a map. A template Item clones itself for each config through
 * CreatItem. RefreshState then repaints the clone from its selected flag and the config's got
 * flag, and removes the buy controls once the item is free or owned.
 */
using UnityEngine;
using yX.UI;
using yX.Unity;
using jalriNor.Cs;
using jalriNor.Excel;

public class Item : MonoBehaviour
{
    /// <summary>
    /// 价格
    /// </summary>
    public UILabel lbPrice;

    /// <summary>
    /// 图标
    /// </summary>
    public UISprite imIcon;

    /// <summary>
    /// 购买按钮
    /// </summary>
    public GameObject btnBuy;

    public GameObject imCoin;
    /// <summary>
    /// 配置信息
    /// </summary>
    public ItemShop configModel;

    public UISprite imMapSelect;
    public UILabel map2Label;
    private UISprite bg;
    private bool selected;
    public float maxAccuracyLength = 0.4f;
    // Use this for initialization
    void Awake()
    {
        bg = GetComponent<UISprite>();
    }

    /// <summary>
    /// 创建一个皮肤
    /// </summary>
    public Item CreatItem(ItemShop config, Transform parent, UIScrollView scrollView)
    {
        // Clones this object as the template; the copy's Awake caches its own background sprite.
        GameObject go = Object.Instantiate(gameObject) as GameObject;
        go.GetComponent<UIDragScrollView>().scrollView = scrollView;
        go.name = config.id;
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        Item item = go.GetComponent<Item>();
        if (item.imIcon != null)
        {
            item.imIcon.spriteName = config.pic_name;
            // On devices flagged by isLajiPhone, the icon's rotation tween is removed.
            if (AndroidManager.Instance.isLajiPhone() && item.imIcon.GetComponent<TweenRotation>())
            {
                Destroy(item.imIcon.GetComponent<TweenRotation>());
            }
        }
        if (item.lbPrice != null)
        {
            item.lbPrice.text = "" + config.price;
        }
        item.configModel = config;
        if (item.btnBuy != null)
        {
            // For example, id paddle_01 renames the button to BuyItem_paddle_01.
            item.btnBuy.name = "BuyItem_" + config.id;
        }

        // Map entries load their preview from Resources at Textures/ plus the id, and both
        // branches hide map2Label.
        if (config.id.StartsWith("map_"))
        {
            go.GetComponentInChildren<UITexture>().mainTexture = Resources.Load("Textures/" + config.id) as Texture;
            if (config.id.Equals("map_02") && item.map2Label != null)
            {
                item.map2Label.enabled = false;
                Debug.Log("+++");
            }
            else
            {
                item.map2Label.enabled = false;
            }
        }
        return item;
    }

    /// <summary>
    /// 刷新状态
    /// </summary>
    public void RefreshState()
    {
        // map_02 is marked as owned on every refresh.
        if (name.Equals("map_02"))
        {
            configModel.got = true;
        }
        bool got = configModel.got;
        // The map highlight needs both selection and ownership.
        imMapSelect.enabled = selected && got;
        if (name.StartsWith("map"))
        {
            bg.spriteName = (selected && got) ? "btn_map1" : "btn_map2";
            if (name.Equals("map_02"))
            {
                map2Label.enabled = !got;
                GetComponentInChildren<UITexture>().color = got ? Color.white : Color.gray;
                GetComponent<UISprite>().color = got ? Color.white : Color.gray;
            }
        }
        else
        {
            // Paddle backgrounds: selected and owned uses 3, selected only uses 5, owned only uses
            // 1, and neither uses 4.
            bg.spriteName = selected ? (got ? "btn_paddle3" : "btn_paddle5") : (got ? "btn_paddle1" : "btn_paddle4");
        }
        // Non-map items that are free or owned lose their buy button, price and coin. Setting
        // btnBuy to null keeps this from running twice.
        if (configModel.price == 0 || configModel.got)
        {
            if (btnBuy != null && !configModel.id.StartsWith("map"))
            {
                Destroy(btnBuy);
                Destroy(lbPrice.gameObject);
                Destroy(imCoin);
                btnBuy = null;
            }
        }
    }

    /// <summary>
    /// Changes the selection and repaints at once.
    /// </summary>
    public void Selected(bool flag)
    {
        selected = flag;
        RefreshState();
    }
}
