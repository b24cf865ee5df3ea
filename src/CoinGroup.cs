using UnityEngine;
using yX.UI;
using jalriNor.Cs;

public class CoinGroup : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Only the first child label is registered for coin updates.
        UILabel lb = GetComponentInChildren<UILabel>();
        UIManager.Instance.AddCoinLabel(lb);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
