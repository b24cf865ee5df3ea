using UnityEngine;
using System.Collections;

public class ExitUI : AbsUI
{

    public UIAnchor title;
    public UIAnchor buttons;
    public float titleNoAd;
    public float buttonsNoAd;
    public float titleWithAd;
    public float buttonsWithAd;
    /// <summary>
    /// Number of frames the slide lasts; zero or less makes the coroutine move nothing.
    /// </summary>
    public int FrameCount = 100;

    // Use this for initialization
    void Start () {
	
	}

    public override void Show()
    {
        Adunion4Unity.Instance.ShowFullScreenAd("16");
        base.Show();
    }

    public override bool Hide()
    {
        Adunion4Unity.Instance.ShowFullScreenAd("17");
        return base.Hide();
    }

    // Update is called once per frame
    void Update () {
	
	}

    internal void HideAd()
    {
        StartCoroutine(NoAdMove());
    }

    IEnumerator NoAdMove()
    {
        // Counting from 1 moves the anchors on the first frame and puts them exactly on the no-ad
        // offsets on the last; with 100 frames, i=50 puts the title halfway between titleWithAd
        // and titleNoAd.
        for (var i = 1; i <= FrameCount; ++i)
        {
            title.relativeOffset.y = titleWithAd + (i * (titleNoAd - titleWithAd)) / FrameCount;
            buttons.relativeOffset.y = buttonsWithAd + (i * (buttonsNoAd - buttonsWithAd)) / FrameCount;
            // Waits one frame between steps.
            yield return 1;
        }
    }
}
