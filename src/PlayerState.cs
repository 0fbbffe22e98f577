using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The warrior: walks while no live monster stands at the spawn point and attacks while one does.
/// The "Attack" clip calls Attack, AttackEffect and AttackEndEvent through AniEvent.
/// </summary>
public class PlayerState : MonoBehaviour
{
    public delegate void MoveEventHandler(float playerMoveSpeedRate);
    public static event MoveEventHandler MoveEvent;
    public delegate void AttackEventHandler();
    public static event AttackEventHandler AttackEvent;

    private string _saveFileName = "Save.txt?tag=";
    private GameManager _gameManager;
    private Generator _generator;
    private StageManager _stageManager;
    private BigNumber _bigNumber;
    private EquipWeapon[] _equips;
    public bool _attack;
    private bool _lightning;
    private float _crazyRemainTime;

    public Animator[] _warriorAni;
    public Image _warriorImage;
    public Sprite[] _warriorSprites;
    public GameObject _buyBtn;
    public GameObject _lightningPrefab;
    public SkillOnOff[] _skillOnOff;
    public double _hp;
    public int _warriorId;
    public int _showWarriorId;
    public int[] _criticalRate;
    public int _doubleAttackRate;
    public int _lightningRate;
    public int _crazyModeDmgRate;
    public float _crazyModeTime;
    public int[] _attackSpeedRate;
    public int[] _moveSpeedRate;
    public float _moveSpeedTotal;
    public float _starterSpeed;
    public float _masterSpeed;
    public float _rewardSpeed;

    private void Awake()
    {
        _gameManager = transform.root.GetComponent<ParentComponent>()._gameManager;
        _generator = transform.root.GetComponent<ParentComponent>()._generator;
        _stageManager = transform.root.GetComponent<ParentComponent>()._stageManager;
        _equips = transform.root.GetComponent<ParentComponent>()._equips;
        _bigNumber = transform.root.GetComponent<BigNumber>();
    }

    private void OnEnable()
    {
        SaveLoadData.LoadEventManager += Load;
    }

    private void Update()
    {
        if (_crazyRemainTime > 0)
            _crazyRemainTime -= Time.deltaTime;

        MonsterDamage monster = Monster();
        if (!_attack && monster != null)
        {
            _attack = true;
            // The boss timer starts when the warrior reaches the boss.
            if (monster.CompareTag("Boss"))
                _generator._bossTimer.gameObject.SetActive(true);
            AttackEvent();
            _warriorAni[_warriorId].SetTrigger("Attack");
        }
    }

    /// <summary>
    /// The monster at the spawn point, or null when there is none or it is dying.
    /// </summary>
    MonsterDamage Monster()
    {
        if (_generator._genPoint.childCount > 0)
        {
            MonsterDamage monster = _generator._genPoint.GetChild(0).GetComponent<MonsterDamage>();
            if (monster._curHp > 0)
                return monster;
        }
        return null;
    }

    double AttackValue()
    {
        double value = 0;
        for (int i = 0; i < _generator._playerWpState.Length; i++)
            value += _generator._playerWpState[i]._totalValue;
        return value;
    }

    /// <summary>
    /// A critical hit (percent) doubles the damage and sends the lightning, whose clip hits once
    /// more; a second hit follows by _doubleAttackRate percent.
    /// </summary>
    public void Attack()
    {
        MonsterDamage monster = Monster();
        if (monster == null)
            return;

        double dmg = AttackValue();
        if (_crazyRemainTime > 0)
            dmg *= 1 + 0.01 * _crazyModeDmgRate;

        if (Random.Range(0, 100) < _criticalRate[0] + _criticalRate[1])
        {
            dmg *= 2;
            if (!_lightning)
            {
                _lightning = true;
                _gameManager.StartObjPool(_lightningPrefab, monster.transform.position, null, null);
            }
        }
        if (HitMonster(dmg) && Random.Range(0, 100) < _doubleAttackRate)
            HitMonster(dmg);
    }

    public void AttackEffect()
    {
        MonsterDamage monster = Monster();
        if (monster != null)
            monster.GetComponent<Animator>().SetTrigger("Hit");
    }

    /// <summary>
    /// Attacks again while the monster lives, else walks on.
    /// </summary>
    public void AttackEndEvent()
    {
        if (Monster() != null)
            _warriorAni[_warriorId].SetTrigger("Attack");
        else
        {
            _attack = false;
            _warriorAni[_warriorId].SetTrigger("Move");
            MoveEvent(_moveSpeedTotal);
        }
    }

    public void LightningAttackAnimationEvent()
    {
        HitMonster(AttackValue() * _lightningRate / 100);
    }

    public void LightningCriEnd()
    {
        _lightning = false;
    }

    /// <summary>
    /// The damage code of the warrior and the pets. A kill pays _totalCoin and plays the monster's
    /// "Die" clip (CheckGen); a boss kill also ends the boss timer and plays the next-stage clip.
    /// Returns whether the monster still lives.
    /// </summary>
    public bool HitMonster(double damage)
    {
        MonsterDamage monster = Monster();
        if (monster == null)
            return false;

        bool boss = monster.CompareTag("Boss");
        monster._curHp -= damage;
        if (monster._curHp <= 0)
        {
            monster._curHp = 0;
            _gameManager._coin += _gameManager._totalCoin;
            _gameManager._coinText.text = _bigNumber.ChangeBigNumber(_gameManager._coin);
            _generator._curMonKillCount++;
            monster.GetComponent<Animator>().SetTrigger("Die");
            if (boss)
            {
                _generator._bossTimer.gameObject.SetActive(false);
                _stageManager._stageAni.SetTrigger("Next");
            }
        }
        if (boss)
        {
            _generator._bossTimer._bossHp = monster._curHp;
            _generator._bossTimer._bossHpBar.fillAmount = (float)(monster._curHp / monster._maxHp);
        }
        return monster._curHp > 0;
    }

    /// <summary>
    /// A monster still standing at a regen goes back to the pool and its fight ends.
    /// </summary>
    public void MonsterReset(GameObject monster)
    {
        _generator._bossTimer.gameObject.SetActive(false);
        EquipObjectPool.current.PoolObject(monster);
    }

    public void AttackSpeedCalculate()
    {
        for (int i = 0; i < _warriorAni.Length; i++)
            _warriorAni[i].speed = 1 + 0.01f * (_attackSpeedRate[0] + _attackSpeedRate[1]);
    }

    public void MoveSpeedCalculate()
    {
        _moveSpeedTotal = _moveSpeedRate[0] + _moveSpeedRate[1];
        _generator.RegenDelayCalculate();
        if (!_attack)
            MoveEvent(_moveSpeedTotal);
    }

    /// <summary>
    /// The skill button passes false and starts the skill's cooldown; its countdown runs from
    /// OnEnable, so the skill object is re-enabled.
    /// </summary>
    public void CrazyAttackStart(bool auto)
    {
        _crazyRemainTime = _crazyModeTime;
        if (!auto)
        {
            _skillOnOff[0].AutoClick();
            _skillOnOff[0].gameObject.SetActive(false);
            _skillOnOff[0].gameObject.SetActive(true);
        }
    }

    public void OpenCharacterPannel()
    {
        _showWarriorId = _warriorId;
        ShowWarrior();
    }

    public void SelectArrowBtn(bool right)
    {
        _showWarriorId = (_showWarriorId + (right ? 1 : _warriorSprites.Length - 1)) % _warriorSprites.Length;
        ShowWarrior();
    }

    void ShowWarrior()
    {
        _warriorImage.sprite = _warriorSprites[_showWarriorId];
        _buyBtn.SetActive(!_gameManager._warriorBuy[_showWarriorId]);
    }

    /// <summary>
    /// An owned warrior takes over the hero: the equipment sprites move to it (pets have none).
    /// </summary>
    public void SelectWarriorBtn()
    {
        if (_gameManager._warriorBuy[_showWarriorId])
        {
            for (int i = 0; i < _equips.Length; i++)
            {
                if (!_equips[i]._type.Equals(3))
                    _equips[i]._objectSprite[_showWarriorId].sprite = _equips[i]._objectSprite[_warriorId].sprite;
            }
            _warriorId = _showWarriorId;
            ES2.Save(_warriorId, _saveFileName + "ID");
            ChangeWarrior();
        }
    }

    void ChangeWarrior()
    {
        for (int i = 0; i < _warriorAni.Length; i++)
            _warriorAni[i].gameObject.SetActive(i == _warriorId);
        _warriorAni[_warriorId].SetTrigger(_attack ? "Attack" : "Move");
    }

    /// <summary>
    /// Runs after the equipment (warrior id) and the artifacts (rates) have loaded.
    /// </summary>
    void Load(ES2Data es2data)
    {
        ChangeWarrior();
        AttackSpeedCalculate();
        MoveSpeedCalculate();
    }
}
