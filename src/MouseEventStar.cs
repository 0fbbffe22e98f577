/*
 * Replaces the release logic: the overlap circle is centred on the transform, pocket drops have no
 * capacity check, and partners are found by matching tag instead of level.
 */
using UnityEngine;

public class MouseEventStar : MouseEventEquip
{
	public override void OnMouseUp()
	{
		_mouseButtonDown = false;
		_sr.sortingOrder = 0;
		Collider2D[] hits = Physics2D.OverlapCircleAll(base.transform.position, _collider2D.radius);
		int i = 0;
		while (i < hits.Length)
		{
			if (hits[i].gameObject.CompareTag("Pocket"))
			{
				Bag bag = hits[i].gameObject.GetComponent<Bag>();
				_pocketNum = bag._bagNum;
				bag.InPocket();
				MoveEvent();
				return;
			}
			if (hits[i].gameObject.CompareTag(base.gameObject.tag) && hits[i].gameObject != base.gameObject)
			{
				if (_gameManager._curPutNum[_gameManager._curTap] < _gameManager._maxPutNum)
				{
					_col2D = hits[i];
					Vector2 center = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					// Passes the current tab index where the base class passes _typeNum; at the
					// put limit a caution pop-up shows and the search goes on.
					_equip.DeleteObject(_gameManager._curTap, _tearLevel, base.gameObject, _col2D.gameObject, center, false);
					return;
				}
				_popUpManager.CautionPopUp(2);
			}
			i++;
		}
	}
}
