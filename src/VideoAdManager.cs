using jalriNor.Devs;
using UnityEngine;

/// <summary>
/// Singleton set in Awake; UpdateStatus hands the readiness on to its VideoAdButton children.
/// </summary>
public class VideoAdManager : MonoBehaviour
{
    public static VideoAdManager Instance;
    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateStatus(bool isReady)
    {
        foreach (VideoAdButton button in GetComponentsInChildren<VideoAdButton>())
        {
            button.Refresh(isReady);
        }
    }
}
