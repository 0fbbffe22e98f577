/*
 * One endless coroutine, started once in Start, runs every flight. ClickBtn can end a flight early
 * by hiding the stork, which the inner loop checks.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Every _delayTime seconds the stork flies across the screen from _startX to _endX; tapping it
/// opens the treasure popup.
/// </summary>
public class StorkMove : MonoBehaviour
{
    public Transform _stork;
    public Animator _treasurePopUp;
    public float _delayTime;
    public float _speed;
    public float _startX;
    public float _endX;

    private void Start()
    {
        StartCoroutine(FlyCoroutine());
    }

    private IEnumerator FlyCoroutine()
    {
        while (true)
        {
            // The wait comes first, so the first flight starts _delayTime seconds after Start.
            yield return new WaitForSeconds(_delayTime);
            _stork.position = new Vector2(_startX, _stork.position.y);
            _stork.gameObject.SetActive(true);
            // Ends at _endX or once ClickBtn hides the stork; a _speed of zero or less never
            // reaches _endX.
            while (_stork.gameObject.activeSelf && _stork.position.x < _endX)
            {
                // Yielding before the move shows the stork at _startX for one frame.
                yield return null;
                _stork.Translate(new Vector2(_speed * Time.deltaTime, 0));
            }
            _stork.gameObject.SetActive(false);
        }
    }

    public void ClickBtn()
    {
        _stork.gameObject.SetActive(false);
        _treasurePopUp.gameObject.SetActive(true);
        _treasurePopUp.SetTrigger("Open");
    }
}
