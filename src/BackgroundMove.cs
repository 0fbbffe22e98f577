/*
 * Scrolls the background left each frame at _moveSpeed and snaps it back to _oriPos once its x
 * passes -9.35, giving a looping scroll. PlayerState's static events set the speed: a move event
 * scales the base speed by a percentage, and an attack event stops it.
 */
using System.Collections;
using UnityEngine;

public class BackgroundMove : MonoBehaviour
{
    public float _oriMoveSpeed;
    public float _moveSpeed;
    public PlayerState _playerState;
    private float _movePos = -9.35f;
    private Vector3 _oriPos = new Vector3(0, -1.1f, 3);

    private void OnEnable()
    {
        PlayerState.MoveEvent += MoveEvent;
        PlayerState.AttackEvent += AttackEvent;
    }

    private void OnDisable()
    {
        PlayerState.MoveEvent -= MoveEvent;
        PlayerState.AttackEvent -= AttackEvent;
    }

    private void Start()
    {
        StartCoroutine(MoveCoroutine());
    }

    private void MoveEvent(float playerMoveSpeedRate)
    {
        // A rate of 20 gives _oriMoveSpeed × 1.2.
        _moveSpeed = _oriMoveSpeed * (1 + 0.01f * playerMoveSpeedRate);
    }

    private void AttackEvent()
    {
        _moveSpeed = 0;
    }

    private IEnumerator MoveCoroutine()
    {
        while (true)
        {
            yield return null;
            transform.Translate(Vector2.left * _moveSpeed * Time.deltaTime);
            // Resets to a fixed position rather than offsetting, so any overshoot past -9.35 is
            // dropped.
            if (_movePos > transform.position.x) transform.position = _oriPos;
        }

    }
}
