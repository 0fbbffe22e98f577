using System;
using UnityEngine;

/// <summary>
/// A pet beside the warrior, as strong as the type-3 piece it mirrors. It attacks with the warrior:
/// its "Attack" clip calls PetAttack and starts again while the monster lives.
/// </summary>
public class Pet : MonoBehaviour
{
    private PlayerState _playerState;
    public int _tearLevel;
    public int _posNum;

    private void Awake()
    {
        _playerState = transform.root.GetComponent<ParentComponent>()._playerState;
    }

    private void OnEnable()
    {
        PlayerState.AttackEvent += AttackEvent;
        // Joins a fight already on; the animator is enabled after this behaviour, so a frame later.
        if (_playerState._attack)
            Invoke("AttackEvent", 0f);
    }

    private void OnDisable()
    {
        PlayerState.AttackEvent -= AttackEvent;
    }

    void AttackEvent()
    {
        GetComponent<Animator>().SetTrigger("Attack");
    }

    public void PetAttack()
    {
        if (_playerState.HitMonster(Math.Pow(2, _tearLevel - 1)))
            AttackEvent();
    }
}
