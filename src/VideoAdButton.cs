using UnityEngine;

public class VideoAdButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Swaps the icon between the ready and not-ready sprites.
    /// </summary>
    internal void Refresh(bool isReady)
    {
        GetComponent<UISprite>().spriteName = isReady ? "freeicon_02" : "freeicon_01";
    }
}
