/*
 * After each enable, refills both bars and drains the warrior bar from full to empty over
 * _limitTime seconds. When the bar empties, the static StageBack event is raised if _bossHp is
 * still nonzero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BossTimer : MonoBehaviour
{
    public double _bossHp;
    public float _limitTime;
    public Image _bossHpBar;
    public Image _warriorHpBar;

    public delegate void StageBackEventHandler();
    public static event StageBackEventHandler StageBack;

    private void OnEnable()
    {
        _warriorHpBar.fillAmount = 1f;
        _bossHpBar.fillAmount = 1f;
        StartCoroutine(WarriorHpCoroutine());
    }

    private IEnumerator WarriorHpCoroutine()
    {
        float delayTime = _limitTime;
        do
        {
            yield return null;
            // For example, _limitTime 30 at 60 frames per second removes about 1/1800 per frame,
            // emptying the bar in 30 seconds.
            _warriorHpBar.fillAmount -= Time.deltaTime / delayTime;
        } while (_warriorHpBar.fillAmount > 0);

        // _bossHp is checked only once, when the bar empties, and StageBack needs at least one
        // subscriber at that moment.
        if(_bossHp != 0) StageBack();
    }
}
