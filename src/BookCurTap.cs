/*
 * On every enable, refreshes the click panel to GameManager's current tab.
 */
using UnityEngine;

public class BookCurTap : MonoBehaviour
{
    public GameManager _gameManager;
    public ClickPannel _clickPannel;

    private void OnEnable()
    {
        _clickPannel.ClickPanelBtn(_gameManager._curTap);
    }
}
