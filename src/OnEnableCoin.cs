using UnityEngine;

/// <summary>
/// Sits on the coin shop, so each time it opens the shop items recompute their coin reward.
/// </summary>
public class OnEnableCoin : MonoBehaviour
{
    public delegate void CheckCoinEventHandler();
    public static event CheckCoinEventHandler CheckCoinEvent;

    private void OnEnable()
    {
        if (CheckCoinEvent != null)
        {
            CheckCoinEvent();
        }
    }
}
