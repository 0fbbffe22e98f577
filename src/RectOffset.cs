/*
 * Stretches a RectTransform's bottom edge to fit a list of count items, using a per-item height
 * that grows in steps as the count rises, while the top stays pinned.
 */
using UnityEngine;
using UnityEngine.UI;

public class RectOffset : MonoBehaviour
{
    public RectTransform _rectOffset;
    private float _height;

    public void MailCount(int count)
    {
        // Example: count 12 falls in the over-10 band, so _height = 12 * -130 = -1560; count 26
        // gives 26 * -160 = -4160.
        if (count > 25)
        {
            _height = count * -160;
        }
        else if (count > 20)
        {
            _height = count * -150;
        }
        else if (count > 15)
        {
            _height = count * -140;
        }
        else if (count > 10)
        {
            _height = count * -130;
        }
        else if (count > 5)
        {
            _height = count * -120;
        }
        else
        {
            _height = count * -110;
        }
        _rectOffset.offsetMin = new Vector2(0, _height);
        _rectOffset.offsetMax = new Vector2(0, 0);
    }
}
