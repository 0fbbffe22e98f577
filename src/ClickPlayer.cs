using UnityEngine;

/// <summary>
/// The click player, shown while the main view is (MoveMain).
/// </summary>
public class ClickPlayer : MonoBehaviour
{
    public void ClickShow()
    {
        gameObject.SetActive(true);
    }

    public void ClickHide()
    {
        gameObject.SetActive(false);
    }
}
