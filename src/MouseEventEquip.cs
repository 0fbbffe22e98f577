/*
 * Makes an equip sprite draggable inside a clamped area and, on release, either files it into a
 * pocket or passes it with an overlapping equip of the same _tearLevel to _equip.DeleteObject.
 * Awake caches components and Start adjusts the drag bounds from the game manager's device flags.
 * OnEnable subscribes MoveEvent to the static GameManager.MoveEvent, so each enabled equip
 * repositions whenever that event fires. The CurMove, PocketMove and NoAniMove coroutines bring
 * this object and a partner together, then call DeleteObject with true, stopping early if either
 * one is grabbed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MouseEventEquip : MonoBehaviour
{
	/// <summary>
	/// Horizontal drag limits in world units; Start narrows both to ±3.3 when either device flag on
	/// the game manager is set.
	/// </summary>
	protected float _moveXPosLeft = -4f;

	protected float _moveXPosRight = 4f;

	/// <summary>
	/// Vertical drag limits; Start overrides them per _typeNum, but only when _iphoneX is set.
	/// </summary>
	public float _moveYPosUp = 1f;

	public float _moveYPosDown = -6.5f;

	public int _typeNum;

	public int _pocketNum;

	public int _tearLevel;

	/// <summary>
	/// Set in Awake as 2^(_tearLevel - 1), using the level assigned before Awake: level 1 gives 1,
	/// level 4 gives 8, level 0 gives 0.5.
	/// </summary>
	public double _power;

	/// <summary>
	/// Resting position, restored by MoveEvent when this equip's pocket is the current one and
	/// after a rejected pocket drop.
	/// </summary>
	public Vector2 _oriPos;

	/// <summary>
	/// Position MoveEvent uses when this equip's pocket is not the current one.
	/// </summary>
	public Vector2 _movePos;

	protected CircleCollider2D _collider2D;

	[HideInInspector]
	public Collider2D _col2D;

	[HideInInspector]
	public bool _mouseButtonDown;

	/// <summary>
	/// Cleared by OnEnable, OnDisable and by the coroutines when a grab stops them; nothing in this
	/// class sets it true.
	/// </summary>
	public bool _autoMoving;

	protected SpriteRenderer _sr;

	public EquipWeapon _equip;

	public GameManager _gameManager;

	public PopUpManager _popUpManager;

	/// <summary>
	/// Collider offset cached in Awake so the release overlap test centres on the collider rather
	/// than on the transform.
	/// </summary>
	protected Vector2 _pivot;

	protected float _petZ;

	public bool _maxLevel;

	public GameObject _petBody;

	/// <summary>
	/// Original z of the first child, restored after a drag has moved it to -3.5.
	/// </summary>
	public float _petBodyZ;

	private void Awake()
	{
		_power = System.Math.Pow(2, _tearLevel - 1);
		_sr = GetComponent<SpriteRenderer>();
		_collider2D = GetComponent<CircleCollider2D>();
		_pivot = _collider2D.offset;
		// For _typeNum 3 the object must have a child; the first child and its z are cached for
		// the layering done in OnMouseDown and OnMouseUp.
		if (_typeNum.Equals(3))
		{
			_petBody = base.transform.GetChild(0).gameObject;
			_petBodyZ = base.transform.GetChild(0).gameObject.transform.position.z;
		}
	}

	protected virtual void Start()
	{
		// Start needs _equip and _gameManager assigned; _maxLevel becomes true when this equip's
		// level equals the weapon's highest level.
		if (_equip._maxTearLevel.Equals(_tearLevel))
		{
			_maxLevel = true;
		}
		if (_gameManager._iphoneX)
		{
			switch (_typeNum)
			{
			case 0:
				_moveYPosUp = 0f;
				_moveYPosDown = -6f;
				break;
			case 1:
				_moveYPosUp = 1f;
				_moveYPosDown = -5.8f;
				break;
			case 2:
				_moveYPosUp = 1f;
				_moveYPosDown = -6f;
				break;
			case 3:
				_moveYPosUp = 0.5f;
				_moveYPosDown = -6.3f;
				break;
			}
			// Both flags lead to the same ±3.3 horizontal bounds; only _iphoneX changes the
			// vertical ones.
			_moveXPosRight = 3.3f;
			_moveXPosLeft = -3.3f;
		}
		if (_gameManager._s8Plus)
		{
			_moveXPosRight = 3.3f;
			_moveXPosLeft = -3.3f;
		}
	}

	protected virtual void OnEnable()
	{
		_autoMoving = false;
		_mouseButtonDown = false;
		_col2D = null;
		// Removed again in OnDisable, so disabled equips ignore the static event; removal with a
		// new delegate works because delegates compare by target and method.
		GameManager.MoveEvent += new GameManager.MoveEventHandler(MoveEvent);
	}

	protected virtual void OnDisable()
	{
		GameManager.MoveEvent -= new GameManager.MoveEventHandler(MoveEvent);
		_autoMoving = false;
	}

	protected virtual void OnMouseDrag()
	{
		if (_mouseButtonDown)
		{
			// Follows the pointer only while OnMouseDown has set the flag, then clamps each axis;
			// e.g. a pointer at (5, 2) with the default bounds ends at (4, 1).
			Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			base.transform.position = new Vector2(mousePos.x, mousePos.y);
			if (base.transform.position.x < _moveXPosLeft)
			{
				base.transform.position = new Vector2(_moveXPosLeft, base.transform.position.y);
			}
			else if (base.transform.position.x > _moveXPosRight)
			{
				base.transform.position = new Vector2(_moveXPosRight, base.transform.position.y);
			}
			if (base.transform.position.y < _moveYPosDown)
			{
				base.transform.position = new Vector2(base.transform.position.x, _moveYPosDown);
			}
			else if (base.transform.position.y > _moveYPosUp)
			{
				base.transform.position = new Vector2(base.transform.position.x, _moveYPosUp);
			}
		}
	}

	protected virtual void OnMouseDown()
	{
		_mouseButtonDown = true;
		if (_typeNum.Equals(3))
		{
			// Type 3 is layered by the z of its child body instead of by sorting order; other
			// types use sorting order 1 while held.
			_petBody.transform.position = new Vector3(_petBody.transform.position.x, _petBody.transform.position.y, -3.5f);
		}
		else
		{
			_sr.sortingOrder = 1;
		}
	}

	public virtual void OnMouseUp()
	{
		_mouseButtonDown = false;
		if (_typeNum.Equals(3))
		{
			_petBody.transform.position = new Vector3(_petBody.transform.position.x, _petBody.transform.position.y, _petBodyZ);
		}
		else
		{
			_sr.sortingOrder = 0;
		}
		// Tests a circle of the collider's radius at the collider's centre; hits are checked in
		// the order returned, and the first Pocket, ObjPool or same-level hit ends the method.
		Collider2D[] hits = Physics2D.OverlapCircleAll(new Vector2(base.transform.position.x + _pivot.x, base.transform.position.y + _pivot.y), _collider2D.radius);
		int i = 0;
		while (i < hits.Length)
		{
			if (hits[i].gameObject.CompareTag("Pocket"))
			{
				Bag bag = hits[i].gameObject.GetComponent<Bag>();
				int bagNum = bag._bagNum;
				List<GameObject> pocketEquips = new List<GameObject>();
				// Counts objects in the current tab's folder already assigned to this bag,
				// skipping those tagged ObjPool.
				foreach (Transform tran in _gameManager._tapForder[_gameManager._curTap].transform)
				{
					if (!tran.CompareTag("ObjPool") && tran.GetComponent<MouseEventEquip>()._pocketNum.Equals(bagNum))
					{
						pocketEquips.Add(tran.gameObject);
					}
				}
				// With 31 or fewer such equips the drop is accepted and MoveEvent repositions this
				// one; with 32 or more caution pop-up 5 shows and the equip snaps back to _oriPos.
				if (pocketEquips.Count <= 31)
				{
					_pocketNum = bagNum;
					bag.InPocket();
					MoveEvent();
					return;
				}
				_popUpManager.CautionPopUp(5);
				base.transform.position = _oriPos;
				return;
			}
			else
			{
				if (hits[i].gameObject.tag.Equals("ObjPool"))
				{
					return;
				}
				// A different equip of the same level is the partner; DeleteObject gets the
				// pointer position as centre and false, and is skipped at the highest level,
				// leaving the equip where it was dropped.
				if (hits[i].gameObject.GetComponent<MouseEventEquip>()._tearLevel.Equals(_tearLevel) && hits[i].gameObject != base.gameObject)
				{
					_col2D = hits[i];
					Vector2 center = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					if (!_tearLevel.Equals(_equip._maxTearLevel))
					{
						_equip.DeleteObject(_typeNum, _tearLevel, base.gameObject, _col2D.gameObject, center, false);
					}
					return;
				}
			}
			i++;
		}
	}

	/// <summary>
	/// Each entry point starts one coroutine; delObj is the partner and delObjMouseDown its held
	/// state at call time.
	/// </summary>
	public virtual void CurMove(GameObject delObj, bool delObjMouseDown)
	{
		StartCoroutine(CurMoveCoroutine(delObj, delObjMouseDown));
	}

	public void PocketMove(GameObject delObj, bool delObjMouseDown)
	{
		StartCoroutine(PocketMoveCoroutine(delObj, delObjMouseDown));
	}

	public void NoAniMove(GameObject delObj, bool delObjMouseDown)
	{
		StartCoroutine(NoAniMoveCoroutine(delObj, delObjMouseDown));
	}

	private IEnumerator CurMoveCoroutine(GameObject delObj, bool delObjMouseDown)
	{
		// Both objects move at 20 units per second toward their starting midpoint; e.g. (0,0) and
		// (2,4) meet at (1,2).
		float xPos = (base.transform.position.x + delObj.transform.position.x) * 0.5f;
		float yPos = (base.transform.position.y + delObj.transform.position.y) * 0.5f;
		Vector2 center = new Vector2(xPos, yPos);
		while (!_mouseButtonDown && !delObjMouseDown)
		{
			if (!(delObj != null))
			{
				yield break;
			}
			base.transform.position = Vector2.MoveTowards(base.transform.position, center, 20f * Time.deltaTime);
			delObj.transform.position = Vector2.MoveTowards(delObj.transform.position, center, 20f * Time.deltaTime);
			// MoveTowards lands exactly on its target, so the positions become equal once both
			// reach the midpoint.
			if (base.transform.position == delObj.transform.position)
			{
				_equip.DeleteObject(_typeNum, _tearLevel, base.gameObject, delObj, center, true);
				yield break;
			}
			yield return null;
			// Re-read after each frame so that grabbing the partner stops the approach; a
			// destroyed partner counts as not held, and the null check then exits.
			delObjMouseDown = delObj != null && delObj.GetComponent<MouseEventEquip>()._mouseButtonDown;
		}
		// Reached only when one of the two was grabbed; both _autoMoving flags are cleared.
		if (base.gameObject != null)
		{
			_autoMoving = false;
		}
		if (delObj != null)
		{
			delObj.GetComponent<MouseEventEquip>()._autoMoving = false;
		}
	}

	private IEnumerator PocketMoveCoroutine(GameObject delObj, bool delObjMouseDown)
	{
		while (!_mouseButtonDown && !delObjMouseDown)
		{
			if (!(delObj != null))
			{
				yield break;
			}
			// Only this object moves, at 40 units per second, straight onto the partner's current
			// position.
			base.transform.position = Vector2.MoveTowards(base.transform.position, delObj.transform.position, 40f * Time.deltaTime);
			if (base.transform.position == delObj.transform.position)
			{
				_equip.DeleteObject(_typeNum, _tearLevel, base.gameObject, delObj, base.transform.position, true);
				yield break;
			}
			yield return null;
			delObjMouseDown = delObj != null && delObj.GetComponent<MouseEventEquip>()._mouseButtonDown;
		}
		if (base.gameObject != null)
		{
			_autoMoving = false;
		}
		if (delObj != null)
		{
			delObj.GetComponent<MouseEventEquip>()._autoMoving = false;
		}
	}

	private IEnumerator NoAniMoveCoroutine(GameObject delObj, bool delObjMouseDown)
	{
		// The held state is checked once, before the half-second wait; after the wait this object
		// jumps onto the partner and DeleteObject runs without checking again.
		if (!_mouseButtonDown && !delObjMouseDown)
		{
			if (delObj != null)
			{
				yield return new WaitForSeconds(0.5f);
				base.transform.position = delObj.transform.position;
				_equip.DeleteObject(_typeNum, _tearLevel, base.gameObject, delObj, base.transform.position, true);
			}
		}
		else
		{
			if (base.gameObject != null)
			{
				_autoMoving = false;
			}
			if (delObj != null)
			{
				delObj.GetComponent<MouseEventEquip>()._autoMoving = false;
			}
		}
	}

	protected virtual void MoveEvent()
	{
		// Runs directly after a pocket drop and through the static event, choosing between the two
		// stored positions.
		if (!base.gameObject.Equals(null))
		{
			if (_gameManager._curPocket != _pocketNum)
			{
				base.transform.position = _movePos;
			}
			else
			{
				base.transform.position = _oriPos;
			}
		}
	}
}
