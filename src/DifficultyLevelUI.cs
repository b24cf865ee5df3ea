/*
 * Difficulty picker. Start records each button's sprite name. Show switches locked buttons to that
 * name with a 2 suffix and sets the unlock hint from the stored difficulty level. An open dialog
 * is closed before the panel itself.
 */
using UnityEngine;
using jalriNor.Cs;
using System.Collections.Generic;

public class DifficultyLevelUI : AbsUI
{
    public List<UISprite> listBtn;
    private List<string> listOriginName;
    public GameObject dialog;
    public UILabel lbUnlock;
    private string[] Descrptons = { "Rookie", "Easy", "Medium", "Hard", "Insane", "", "" };
    private void Awake()
    {
        isShowFeatureView = true;
        listOriginName = new List<string>();
    }

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < listBtn.Count; i++)
        {
            listOriginName.Add(listBtn[i].spriteName);
        }
    }

    public override void Show()
    {
        base.Show();
        dialog.SetActiveRecursively(false);
        int level = GameContext.Instance.difficulty_level;
        for (int i = 0; i < listBtn.Count; i++)
        {
            // For example, at level 1 buttons 0 and 1 keep their sprite, and button 2 onward use
            // the suffixed one.
            listBtn[i].spriteName = i <= level ? listOriginName[i] : listOriginName[i] + "2";
        }
        lbUnlock.text = "Pass the \"" + Descrptons[level] + "\" to unlock this level";
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Returning false while only the dialog closes tells the caller that the panel is still up.
    /// </summary>
    public override bool Hide()
    {
        if (dialog.active)
        {
            dialog.SetActiveRecursively(false);
            return false;
        }
        else return base.Hide();
    }

    internal void ShowDialog()
    {
        if (!dialog.active)
        {
            dialog.SetActiveRecursively(true);
        }
    }
}
