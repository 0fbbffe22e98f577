/*
 * Shows the ClickPlayer while this object is enabled and hides it when disabled.
 */
using UnityEngine;

public class MoveMain : MonoBehaviour
{
	public ClickPlayer _clickPlayer;

	private void OnEnable()
	{
		_clickPlayer.ClickShow();
	}

	private void OnDisable()
	{
		_clickPlayer.ClickHide();
	}
}
