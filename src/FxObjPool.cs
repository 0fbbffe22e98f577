/*
 * Reuses effect animators in turn: ShowFx moves the next one under tr, zeroes its local position,
 * activates it, fires "Start", and wraps after index 4.
 */
using UnityEngine;

public class FxObjPool : MonoBehaviour
{
    private Vector2 _localTr = new Vector2(0, 0);
    public Animator[] _fxAni;
    private int _countNum;

    public void ShowFx(Transform tr)
    {
        _fxAni[_countNum].gameObject.transform.SetParent(tr);
        _fxAni[_countNum].gameObject.GetComponent<RectTransform>().localPosition = _localTr;
        _fxAni[_countNum].gameObject.SetActive(true);
        _fxAni[_countNum].SetTrigger("Start");

        _countNum++;
        if (_countNum > 4)
        {
            _countNum = 0;
        }
    }
}
