/*
 * Counts _remainTime down once per second while enabled, showing it as mm:ss, then calls
 * AutoStart. By default AutoStart resets the timer to _delayTime and auto-makes on the current
 * tab. The coroutine does not loop back after AutoStart, so a new countdown starts only on the
 * next OnEnable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AutoMakeOnOff : MonoBehaviour
{
    public GameManager _gameManager;
    public Text _timerCountText;
    public float _delayTime;
    public float _remainTime;
    private WaitForSeconds waitTime = new WaitForSeconds(1f);

    protected virtual void OnEnable()
    {
        StartCoroutine(AutoTimerCountCoroutine());
    }

    protected virtual IEnumerator AutoTimerCountCoroutine()
    {
        do
        {
            float minute = Mathf.Floor(_remainTime / 60f);
            float second = _remainTime % 60f;
            // For example, 125 seconds shows "02:05". The display is written before the decrement,
            // so a start below 1 still shows once and waits a second.
            _timerCountText.text = string.Format("{0:D2}:{1:D2}", (int)minute, (int)second);
            _remainTime -= 1f;
            yield return waitTime;
        }
        while (_remainTime >= 1f);

        AutoStart();
    }

    protected virtual void AutoStart()
    {
        _remainTime = _delayTime;
        _gameManager.AutoMakeButton(_gameManager._curTap);
    }
}
