using UnityEngine;

/// <summary>
/// A make-double buff (from an ad or the shop): while its icon shows, GameManager makes twice as
/// fast; the icon counts the time down and ends the buff.
/// </summary>
public class Ad_MakeDouble : MonoBehaviour
{
    private GameManager _gameManager;
    public BuffOnOff _buffIcon;

    private void Awake()
    {
        _gameManager = transform.root.GetComponent<ParentComponent>()._gameManager;
    }

    public void StartTimerCountCoroutine(float time)
    {
        _buffIcon._remainTime = time;
        _buffIcon.gameObject.SetActive(true);
        _gameManager.MakeSpeedCalculate();
    }

    public void AdBuffEnd()
    {
        _buffIcon.gameObject.SetActive(false);
        _gameManager.MakeSpeedCalculate();
    }
}
