/*
 * One level button. Init stores the level index and config and labels the button with its 1-based
 * number. Show lights up to three stars and greys locked levels, and Refresh then sets the colour
 * from the highest passed level.
 */
using UnityEngine;
using yX.UI;
using jalriNor.Cs;
using jalriNor.Excel;
using System.Collections.Generic;

public class LevelCell : MonoBehaviour
{
    public List<UISprite> stars;
    private UISprite imBtn;
    public UILabel lbId;

    LevelConfig config;
    private int order;

    public LevelCell()
    {
    }

    // Use this for initialization
    void Awake()
    {

    }

    public void Init(int i, LevelConfig config)
    {
        this.config = config;
        this.order = i;
        lbId.text = "" + (i + 1);
    }

    public void Show()
    {
        for (int i = 0; i < 3; i++)
        {
            stars[i].enabled = i < config.stars;
        }
        if (imBtn == null)
        {
            imBtn = GetComponent<UISprite>();
        }
        imBtn.color = config.unlocked ? Color.white : Color.gray;
    }


    static Color lockedColor = new Color(1, 1, 1, 0.5f);
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Uses the sprite cached by Show, so Show must run first. For example, with max_pass_level 2,
    /// order 3 stays white and order 4 turns half transparent.
    /// </summary>
    internal void Refresh()
    {
        if (order > GameContext.Instance.max_pass_level + 1)
        {
            imBtn.color = lockedColor;
        }
        else
        {
            imBtn.color = Color.white;
        }
    }
}
