using UnityEngine;

/// <summary>
/// Re-colours every price button: subscribers show buyColor when they can pay, else notBuyColor.
/// </summary>
public class CheckPriceColor : MonoBehaviour
{
    public delegate void CheckPriceColorEventHandler(Color buyColor, Color notBuyColor);
    public static event CheckPriceColorEventHandler CheckPriceColorEvent;

    public Color _buyColor;
    public Color _notBuyColor;

    public void CheckColor(Color buyColor, Color notBuyColor)
    {
        CheckPriceColorEvent(buyColor, notBuyColor);
    }
}
