/*
 * Receives animation events: Animator clips call these public methods by name at keyframes, and
 * each one forwards to a manager or removes its own GameObject through GameManager.Destroyer. The
 * forwarded actions include spawning equipment, playing sounds, stepping the player's attack,
 * changing the stage background and showing intro buttons. Changing equipment takes two events in
 * order. EquipEventStart stores a weapon, level and sprite in the hidden fields, and a later
 * EquipEventMiddle keyframe applies them and fires the Close trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class AniEvent : MonoBehaviour
{
    public IntroManager _introManager;
    public Animator _animator;
    public Generator _generator;
    public GameManager _gameManager;
    public StageManager _stageManager;
    public SoundManager _soundManager;
    public PlayerState _playerState;
    public PopUpManager _popUpManager;
    public Pet _pet;
    public EquipWeapon[] _equips;
    public EquipChange _equipChange;
    /// <summary>
    /// Used as an index into _equips and passed to GameManager.GetItem, so it must stay within the
    /// bounds of _equips.
    /// </summary>
    public int _hammerType;
    public Text _dmgText;
    public Text _combineBonusText;
    public GameObject _nextBtn;

    /// <summary>
    /// Filled at runtime by EquipEventStart and read by EquipEventMiddle, so these fields are
    /// hidden from the inspector.
    /// </summary>
    [HideInInspector]
    public EquipWeapon _equipWeapon;
    [HideInInspector]
    public int _equipLevel;
    [HideInInspector]
    public Sprite _equipSp;


    public void HammerAniEvent()
    {
        // Differs from AutoHammerAniEvent only in the final flag passed to CreateDefultEquip:
        // false here, true there.
        _equips[_hammerType].CreateDefultEquip(_hammerType, transform.position, false);
    }

    public void AutoHammerAniEvent()
    {
        _equips[_hammerType].CreateDefultEquip(_hammerType, transform.position, true);
    }

    public void EquipEventStart(EquipWeapon ew, int level, Sprite sp)
    {
        _equipWeapon = ew;
        _equipLevel = level;
        _equipSp = sp;
    }

    public void EquipEventMiddle()
    {
        // Relies on EquipEventStart having run first; otherwise _equipWeapon is still unset.
        _equipWeapon.ChangeEquip(_equipLevel, _equipSp);
        _animator.SetTrigger("Close");
    }

    public void ItemSound()
    {
        _soundManager._coin.PlaySound();
        _gameManager.Destroyer(gameObject);
    }

    public void GetItem()
    {
        _gameManager.GetItem(_hammerType);
        _gameManager.Destroyer(gameObject);
    }

    /// <summary>
    /// kindNum 0 recalculates regeneration and kindNum 1 clears caution entry 4 and the kill count.
    /// Any other value only swaps the background, which happens in every case after the switch.
    /// </summary>
    public void ChangeStageBackground(int kindNum)
    {
        switch (kindNum)
        {
            case 0:
                _generator.RegenCalcul();
                break;
            case 1:
                // Caution entry 4 and the caution popup are hidden only if that entry is currently
                // showing.
                if (_popUpManager._cautionText[4].activeInHierarchy)
                {
                    _popUpManager._cautionText[4].SetActive(false);
                    _popUpManager._cautionPopUpAni.gameObject.SetActive(false);
                }
                _generator._curMonKillCount = 0;
                break;
        }
        _stageManager.ChangeStageBackground();
    }

    public void CheckGen()
    {
        _generator.Regen();
        _gameManager.Destroyer(gameObject);
    }

    public void DestroyAniEvent()
    {
        _gameManager.Destroyer(gameObject);
    }

    public void HammerSoundEvent()
    {
        _soundManager._hammer.PlaySound();
    }

    public void SetActiveFalse()
    {
        _gameManager.SetActiveFalse(gameObject);
    }

    public void PetAttack()
    {
        _pet.PetAttack();
    }

    public void LightningBestAttackEnd()
    {
        _playerState.LightningCriEnd();
        _gameManager.Destroyer(gameObject);
    }

    public void LightningAttackEvent()
    {
        _playerState.LightningAttackAnimationEvent();
    }

    public void AttackEndEvent()
    {
        _playerState.AttackEndEvent();
    }

    public void Attack()
    {
        _playerState.Attack();
    }

    public void AttackEffect()
    {
        _playerState.AttackEffect();
    }

    /// <summary>
    /// aniName must match a bool parameter defined on _animator.
    /// </summary>
    public void AniStart(string aniName)
    {
        _animator.SetBool(aniName, true);
    }

    public void AniSuccess()
    {
        _introManager._startBtn.SetActive(true);
    }

    public void ShowClickNextBtn()
    {
        _nextBtn.SetActive(true);
    }

    public void CheckArtifactBtn()
    {
        // Fires Close only when layer 0 is not already in the Close state, so a trigger is not
        // left set to replay Close afterwards.
        if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("Close")) _animator.SetTrigger("Close");
    }
}
