/*
 * Keeps _petMark active while this component is enabled.
 */
using UnityEngine;

public class EnableMark : MonoBehaviour
{
    public GameObject _petMark;

    private void OnEnable()
    {
        _petMark.SetActive(true);
    }

    private void OnDisable()
    {
        // Skips _petMark once it is null or destroyed.
        if (_petMark != null)
        {
            _petMark.SetActive(false);
        }
    }
}
