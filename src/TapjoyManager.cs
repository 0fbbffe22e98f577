using UnityEngine;

/// <summary>
/// The offerwall, where players earn diamonds from offers.
/// </summary>
public class TapjoyManager : MonoBehaviour
{
    public void OfferWall()
    {
        Tapjoy.ShowOfferwall();
    }
}
