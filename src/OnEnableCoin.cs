using UnityEngine;

/// <summary>
/// Sits on the coin shop, so each time it opens the shop items recompute their coin reward and
/// the price buttons their colour.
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
        CheckPriceColor priceColor = transform.root.GetComponent<CheckPriceColor>();
        priceColor.CheckColor(priceColor._buyColor, priceColor._notBuyColor);
    }
}
