/*
 * On click, asks EquipStar to act at the pointer for the current tab while that tab's put count is
 * below the maximum; otherwise it shows caution pop-up 2.
 */
using UnityEngine;

public class MouseEventGobline : MonoBehaviour
{
	public GameManager _gameManager;

	public PopUpManager _popUpManager;

	public EquipStar _equipStar;

	public int _tearLevel;

	private void OnMouseDown()
	{
		if (_gameManager._curPutNum[_gameManager._curTap] < _gameManager._maxPutNum)
		{
			Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			_equipStar.ClickGoblineBag(_gameManager._curTap, _tearLevel, base.gameObject, mousePos);
		}
		else
		{
			_popUpManager.CautionPopUp(2);
		}
	}
}
