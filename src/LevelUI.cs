/*
 * Level select panel. Awake clones one LevelCell per configured level into the table and destroys
 * the template. Show repaints all cells, resets the scroll view and, one frame later, scrolls
 * toward the highest passed level. Hide closes an open dialog before the panel.
 */
using UnityEngine;
using System.Collections;
using yX.UI;
using jalriNor.Cs;
using System.Collections.Generic;
using jalriNor.Excel;

public class LevelUI : AbsUI
{
    public UITable table;
    public UIScrollView scorll;
    public GameObject cell;
    List<LevelCell> cellList;
    public GameObject pnDialog;

    void Awake()
    {
        cellList = new List<LevelCell>();
        List<LevelConfig> list = ConfigData.Instance.GetLevelList();
        for (int i = 0; i < list.Count; i++)
        {
            LevelConfig c = list[i];
            GameObject tmp = GameObject.Instantiate(cell) as GameObject;
            LevelCell lvCel = tmp.GetComponent<LevelCell>();
            lvCel.Init(i, c);
            tmp.transform.parent = table.transform;
            // Names sort by index: 9 gives Level_Cell_09, and 10 gives Level_Cell_10.
            tmp.name = "Level_Cell_" + (i > 9 ? string.Empty + i : "0" + i);
            cellList.Add(lvCel);
            // Turns off only the cell's per-frame updates; Init, Show and Refresh still work.
            lvCel.enabled = false;
        }
        GameObject.Destroy(cell);
    }

    // Use this for initialization
    void Start()
    {

    }

    public void ShowDialog()
    {
        pnDialog.SetActiveRecursively(true);
    }

    public override bool Hide()
    {
        if (pnDialog.active)
        {
            pnDialog.SetActiveRecursively(false);
            return false;
        }
        else return base.Hide();
    }

    public override void Show()
    {
        base.Show(); 
        pnDialog.SetActiveRecursively(false);
        for (int i = 0; i < cellList.Count; i++)
        {
            cellList[i].Show();
        }
        table.Reposition();
        scorll.ResetPosition();
        // Refresh runs after Show and replaces the colour based on unlocked with one based on the
        // highest passed level.
        for (int i = 0; i < cellList.Count; i++)
        {
            cellList[i].Refresh();
        }


        StartCoroutine(DelayScroll());
    }

    IEnumerator DelayScroll()
    {
        yield return 1;
        int l = GameContext.Instance.max_pass_level;
        // The level is capped at 39, then the view scrolls 110 units per three levels; for
        // example, 9 moves it by 330.
        if (l >= 39)
        {
            l = 39;
        }
        scorll.MoveRelative(new Vector3(0, 110f * l / 3f, 0));
    }
    // Update is called once per frame
    void Update()
    {
        table.Reposition();
    }
}
