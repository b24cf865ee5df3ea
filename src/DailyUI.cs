/*
 * Daily reward panel. Start loads the reward configs, and each Show passes config i and index i to
 * the i-th DailyItem. The list must therefore hold at least as many items as there are configs.
 */
using UnityEngine;
using yX.Unity;
using System.Collections.Generic;
using jalriNor.Cs;
using jalriNor.Excel;

public class DailyUI : AbsUI
{
    public List<DailyItem> list;
    private List<DaliyReward> configList;
    // Use this for initialization
    void Start()
    {
        configList = ConfigData.Instance.GetDailyList();
    }

    public override void Show()
    {
        base.Show();
        for (int i = 0; i < configList.Count; i++)
        {
            list[i].initShow(configList[i], i);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    internal void ShowGotAgain()
    {
        for (int i = 0; i < configList.Count; i++)
        {
            list[i].ReClicked();
        }
    }
}
