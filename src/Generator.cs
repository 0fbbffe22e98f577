/*
 * Spawns the current monster or boss at a spawn point and derives stage difficulty, coin reward
 * and boss damage from chapter and stage progress. CalculTotal recomputes the stage bonus, monster
 * HP and coin reward. HP must come before coin because it sets _stageLevel, which the coin and
 * boss damage formulas read. Regen waits _regenDelayTime, clears the previous monster and picks a
 * normal, chapter boss or max boss prefab. RegenCalcul moves to the next stage and records chapter
 * bests. Progress is written to and read from the save file through static save and load events,
 * and the Nanoo events copy it to and from a string dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Generator : MonoBehaviour
{
    /// <summary>
    /// Prefix for every save path here: a tag name is appended, so "CurCp" becomes the current
    /// chapter entry inside Save.txt.
    /// </summary>
    private string _saveFileName = "Save.txt?tag=";
    private GameManager _gameManager;
    private StageManager _stageManager;
    private PopUpManager _popUpManager;
    private PlayerState _playerState;
    public BossTimer _bossTimer;
    public PlayerWpState[] _playerWpState;
    public bool _special;
    public Transform _genPoint;
    public GameObject[] _chap01Monster;
    public GameObject[] _chap02Monster;
    public GameObject[] _chap03Monster;
    public GameObject[] _chap04Monster;
    public GameObject[] _chap05Monster;
    public GameObject[] _chap06Monster;
    public GameObject[] _chap07Monster;
    public GameObject[] _chap08Monster;
    public GameObject[] _chap01Boss;
    public GameObject[] _chap02Boss;
    public GameObject[] _chap03Boss;
    public GameObject[] _chap04Boss;
    public GameObject[] _chap05Boss;
    public GameObject[] _chap06Boss;
    public GameObject[] _chap07Boss;
    public GameObject[] _chap08Boss;
    public GameObject[] _maxBoss;
    public double _stageBonus;
    public double _monsterHp;
    public double _bossDmg;
    public float _regenDelayTime;
    /// <summary>
    /// Best stage reached in each chapter, indexed by chapter minus one; it feeds the stage bonus
    /// and achievement progress.
    /// </summary>
    public int[] _chapterMaxStage;
    /// <summary>
    /// This class only saves, loads and copies these per-chapter counts; nothing here changes them.
    /// </summary>
    public int[] _chapterMonCount;
    /// <summary>
    /// Set by MonsterHpCalculate and read by MonsterCoinCalculate, BossAttackCalculate and
    /// RootCalculate, so it is stale until HP has been recalculated.
    /// </summary>
    public int _stageLevel;
    public int _curChapter;
    public int _curStage;
    /// <summary>
    /// Kills in the current stage; GenTimerCoroutine shows this plus one as the slot number, and
    /// slot 10 spawns the boss.
    /// </summary>
    public int _curMonKillCount;
    public float _artifactBonus;
    /// <summary>
    /// Percent chance per boss spawn: the roll is 0 to 99 and must be below this, so 30 triggers on
    /// 30 of 100 rolls, and 0 never triggers.
    /// </summary>
    public int _crazyModeRate;
    public string[] _achieveIds;

    /// <summary>
    /// All four managers come from the ParentComponent on the direct parent, so this object must
    /// sit under it.
    /// </summary>
    private void Awake()
    {
        _gameManager = transform.parent.GetComponent<ParentComponent>()._gameManager;
        _stageManager = transform.parent.GetComponent<ParentComponent>()._stageManager;
        _popUpManager = transform.parent.GetComponent<ParentComponent>()._popUpManager;
        _playerState = transform.parent.GetComponent<ParentComponent>()._playerState;
    }

    /// <summary>
    /// Load ends by recalculating and calling Regen, so the first spawn starts once saved data
    /// arrives through this subscription.
    /// </summary>
    private void OnEnable()
    {
        SaveLoadData.TimeSaveEvent += Save;
        SaveLoadData.LoadEventManager += Load;
        NaNooManager.NanooSaveEvent += NanooSave;
        NaNooManager.NanooLoadEvent += NanooLoad;
    }
    
    public void CalculTotal()
    {
        StageBonusCalculate();
        MonsterHpCalculate();
        MonsterCoinCalculate();
    }

    /// <summary>
    /// Weighted sum of chapter bests, with chapter number as weight: bests of 10 and 5 give 10*1 +
    /// 5*2 = 20.
    /// </summary>
    public void StageBonusCalculate()
    {
        _stageBonus = 0;

        for (int i = 0; i < _chapterMaxStage.Length; i++)
            _stageBonus += _chapterMaxStage[i] * (i + 1);

        // Weapon totals are refreshed only after the new bonus has been stored.
        for (int i = 0; i < _playerWpState.Length; i++)
            _playerWpState[i].TotalValue();
    }

    /// <summary>
    /// Every earlier chapter adds 100 times its triangular number, then chapter times stage is
    /// added. Chapter 3 stage 5 gives 100*(1+2) + 3*5 = 315. Chapter 1 stage 25 gives level 25 and
    /// HP 300*25*1.5^2 = 16875.
    /// </summary>
    public void MonsterHpCalculate()
    {
        int prevChapter = 0;
        for (int i = 1; i < _curChapter; i++)
            prevChapter += i;

        _stageLevel = (100 * prevChapter) + (_curChapter * _curStage);

        _monsterHp = Math.Round(300 * _stageLevel * RootCalculate(10));
    }

    public void MonsterCoinCalculate()
    {
        // Grows by a factor of 1.048 per level from level 1. Level 1 in chapter 1 gives 30 coins,
        // and coin rates plus reward summing to 50 make the total round(30*1.5) = 45.
        double coinBonus = Math.Pow(1.048, _stageLevel -1);
        double monCoin = Math.Round(30 * coinBonus * _curChapter);

        _gameManager._totalCoin = Math.Round(monCoin * (1 + 0.01 * (_gameManager._getCoinRate[0] + _gameManager._getCoinRate[1] + _gameManager._rewardCoin)));
    }

    /// <summary>
    /// Needs _stageLevel from MonsterHpCalculate. At level 25 the base is 101 + 56.25 = 157.25 with
    /// no artifact bonus and no speed bonuses; a player with 6000 HP raises it to the floor of 200.
    /// </summary>
    void BossAttackCalculate()
    {
        double attackNum = _stageLevel * RootCalculate(10);
        double baseDmg = 101 + (attackNum / (1 + (0.01 * _artifactBonus)));
        _bossDmg = baseDmg * (1 + (0.01f * (_playerState._starterSpeed + _playerState._masterSpeed + _playerState._rewardSpeed)));

        // Damage never falls below one thirtieth of the player's HP, which caps the boss timer
        // computed from it.
        if (_bossDmg < _playerState._hp / 30)
            _bossDmg = _playerState._hp / 30;

        _bossDmg = Math.Round(_bossDmg);
    }

    /// <summary>
    /// Returns 1.5 raised to the number of whole diviNum steps in _stageLevel: level 25 with 10
    /// gives 2 steps, so 2.25. The integer division has already truncated before Floor.
    /// </summary>
    double RootCalculate(int diviNum)
    {
        double steps = Mathf.Floor(_stageLevel / diviNum);
        return Math.Pow(1.5f, steps);
    }

    public void Regen()
    {
        StartCoroutine(GenTimerCoroutine());
    }

    /// <summary>
    /// Needs _curChapter of at least 1, because it indexes _chapterMaxStage with _curChapter - 1.
    /// </summary>
    public void RegenCalcul()
    {
        _curMonKillCount = 0;
        _curStage++;

        // With a stored best of 7 and the stage now 8, the best becomes 8 and achievement progress
        // is reported; replaying older stages reports nothing.
        if(_curStage > _chapterMaxStage[_curChapter -1])
        {
            _chapterMaxStage[_curChapter - 1] = _curStage;
            CheckAchieve(_curChapter - 1);
        }

        CalculTotal();
    }   

    /// <summary>
    /// Only the first child of the spawn point is handed to MonsterReset before the next spawn.
    /// </summary>
    public void CheckMonsterCount()
    {
        if (_genPoint.transform.childCount > 0)
            _playerState.MonsterReset(_genPoint.transform.GetChild(0).gameObject);
    }

    /// <summary>
    /// After the delay the old monster is cleared first, so only one monster sits under the spawn
    /// point when the new one is created.
    /// </summary>
    IEnumerator GenTimerCoroutine()
    {
        yield return new WaitForSeconds(_regenDelayTime);
        CheckMonsterCount();

        // Special mode leaves the stage text alone and skips the boss check, so only normal
        // monsters appear.
        if (_special)
        {
            ChapterCheck(0);
            yield break;
        }

        // A kill count of 3 shows "5-4" on stage 5. A count of 10 would make slot 11, which wraps
        // to slot 1 and a normal monster.
        int stageSlot = _curMonKillCount + 1;
        if (_curStage == 0)
            _curStage = 1;

        if (stageSlot == 11)
            stageSlot = 1;

        _stageManager._stageText.text = _curStage + "-" + stageSlot;

        // Slot 10 warns with caution popup 3 and spawns a boss instead of a normal monster.
        if (stageSlot >= 10)
            if ((stageSlot % 10).Equals(0))
            {
                _popUpManager.CautionPopUp(3);

                // Every 100th stage, such as stage 200, spawns the max boss instead of the chapter
                // boss.
                if ((_curStage % 100).Equals(0))
                    ChapterCheck(2);
                else
                    ChapterCheck(1);

                yield break;
            }

        ChapterCheck(0);
    }

    public void RegenDelayCalculate()
    {
        float moveSpeed = 1 + (0.01f * _playerState._moveSpeedTotal);

        _regenDelayTime = 1.6f / moveSpeed;

        if(_regenDelayTime < 0.7f)
            _regenDelayTime = 0.7f;
    }

    /// <summary>
    /// Mode 0 spawns a normal monster, 1 a chapter boss and 2 the max boss. For modes 0 and 1,
    /// chapters outside 1 to 8 spawn nothing.
    /// </summary>
    void ChapterCheck(int num)
    {
        switch (num)
        {
            default:
                break;
            case 0:
                switch (_curChapter)
                {
                    default:
                        break;
                    case 1:
                        CreateMonster(_chap01Monster, false, false);
                        break;
                    case 2:
                        CreateMonster(_chap02Monster, false, false);
                        break;
                    case 3:
                        CreateMonster(_chap03Monster, false, false);
                        break;
                    case 4:
                        CreateMonster(_chap04Monster, false, false);
                        break;
                    case 5:
                        CreateMonster(_chap05Monster, false, false);
                        break;
                    case 6:
                        CreateMonster(_chap06Monster, false, false);
                        break;
                    case 7:
                        CreateMonster(_chap07Monster, false, false);
                        break;
                    case 8:
                        CreateMonster(_chap08Monster, false, false);
                        break;
                }
                break;
            case 1:
                switch (_curChapter)
                {
                    default:
                        break;
                    case 1:
                        CreateMonster(_chap01Boss, true, false);
                        break;
                    case 2:
                        CreateMonster(_chap02Boss, true, false);
                        break;
                    case 3:
                        CreateMonster(_chap03Boss, true, false);
                        break;
                    case 4:
                        CreateMonster(_chap04Boss, true, false);
                        break;
                    case 5:
                        CreateMonster(_chap05Boss, true, false);
                        break;
                    case 6:
                        CreateMonster(_chap06Boss, true, false);
                        break;
                    case 7:
                        CreateMonster(_chap07Boss, true, false);
                        break;
                    case 8:
                        CreateMonster(_chap08Boss, true, false);
                        break;
                }
                break;
            case 2:
                CreateMonster(_maxBoss, true, true);
                break;
        }
    }

    /// <summary>
    /// Normal and chapter-boss prefabs are drawn at random from the whole array. The max boss is
    /// picked by index _curChapter - 1, so _maxBoss needs one entry per chapter.
    /// </summary>
    void CreateMonster(GameObject[] objs, bool boss, bool maxBoss)
    {
        int randNum;
        if (!maxBoss)
            randNum = UnityEngine.Random.Range(0, objs.Length);
        else
            randNum = _curChapter - 1;

        var obj = EquipObjectPool.current.GetObject(objs[randNum]);
        obj.transform.position = _genPoint.transform.position;
        // Setting Transform.parent keeps the world position just assigned, so the monster stays on
        // the spawn point.
        obj.transform.parent = _genPoint.transform;
        obj.SetActive(true);

        var monsterDamage = obj.GetComponent<MonsterDamage>();
        
        if (boss)
        {
            // The crazy-attack roll also requires the first skill toggle to be active in the
            // hierarchy.
            int crazyRoll = UnityEngine.Random.Range(0, 100);
            if (crazyRoll < _crazyModeRate && _playerState._skillOnOff[0].gameObject.activeInHierarchy)
                _playerState.CrazyAttackStart(true);

            // Damage is calculated before the timer because the limit time divides by it.
            BossAttackCalculate();
            // Boss HP is five times normal HP. The limit is player HP over boss damage, so 6000 HP
            // against 200 damage gives 30.
            monsterDamage._maxHp = _monsterHp * 5;
            _bossTimer._bossHp = monsterDamage._maxHp;
            _bossTimer._limitTime = (float)(_playerState._hp / _bossDmg);
        }
        else
            monsterDamage._maxHp = _monsterHp;

        // Every spawn starts at full HP, including pooled objects that are reused.
        monsterDamage._curHp = monsterDamage._maxHp;
    }

    /// <summary>
    /// Only positive per-chapter values are written, so a zero entry leaves whatever the file held
    /// before.
    /// </summary>
    public void Save()
    {
        for (int i = 0; i < _chapterMaxStage.Length; i++)
        {
            if (_chapterMaxStage[i] > 0)
                ES2.Save(_chapterMaxStage[i], _saveFileName + "CMS" + i);
        }

        for (int i = 0; i < _chapterMonCount.Length; i++)
        {
            if (_chapterMonCount[i] > 0)
                ES2.Save(_chapterMonCount[i], _saveFileName + "CMC" + i);
        }

        // Current position is always written, even when it is zero.
        ES2.Save(_curChapter, _saveFileName + "CurCp");
        ES2.Save(_curStage, _saveFileName + "CurSg");
        ES2.Save(_curMonKillCount, _saveFileName + "CurMon");
    }

    /// <summary>
    /// Tags are read without the file prefix because es2data already refers to the loaded file; a
    /// missing tag leaves that field as it was.
    /// </summary>
    private void Load(ES2Data es2data)
    {
        for (int i = 0; i < _chapterMaxStage.Length; i++)
        {
            if (es2data.TagExists("CMS" + i))
                _chapterMaxStage[i] = es2data.Load<int>("CMS" + i);
        }

        for (int i = 0; i < _chapterMonCount.Length; i++)
        {
            if (es2data.TagExists("CMC" + i))
                _chapterMonCount[i] = es2data.Load<int>("CMC" + i);
        }

        if (es2data.TagExists("CurCp"))
            _curChapter = es2data.Load<int>("CurCp");

        if (es2data.TagExists("CurSg"))
            _curStage = es2data.Load<int>("CurSg");

        if (es2data.TagExists("CurMon"))
            _curMonKillCount = es2data.Load<int>("CurMon");

        // Runs after every field is loaded, so the background, the formulas and the first spawn
        // all use the restored chapter and stage.
        _stageManager.ChangeStageBackground();
        CalculTotal();
        Regen();
    }

    /// <summary>
    /// Whether a key is copied depends on the tag being in es2data, but the value comes from the
    /// live field. Dictionary.Add throws if dic already holds one of these keys.
    /// </summary>
    void NanooSave(ES2Data es2data, Dictionary<string, string> dic)
    {
        for (int i = 0; i < _chapterMaxStage.Length; i++)
        {
            if (es2data.TagExists("CMS" + i))
                dic.Add("CMS" + i, _chapterMaxStage[i].ToString());
        }

        for (int i = 0; i < _chapterMonCount.Length; i++)
        {
            if (es2data.TagExists("CMC" + i))
                dic.Add("CMC" + i, _chapterMonCount[i].ToString());
        }

        if (es2data.TagExists("CurCp"))
            dic.Add("CurCp", _curChapter.ToString());

        if (es2data.TagExists("CurSg"))
            dic.Add("CurSg", _curStage.ToString());

        if (es2data.TagExists("CurMon"))
            dic.Add("CurMon", _curMonKillCount.ToString());
    }

    /// <summary>
    /// Writes straight to the save file instead of to the fields, and int.Parse throws on any value
    /// that is not an integer.
    /// </summary>
    void NanooLoad(Dictionary<string, string> dic)
    {
        for (int i = 0; i < _chapterMaxStage.Length; i++)
        {
            if (dic.ContainsKey("CMS" + i))
                ES2.Save(int.Parse(dic["CMS" + i]), _saveFileName + "CMS" + i);
        }

        for (int i = 0; i < _chapterMonCount.Length; i++)
        {
            if (dic.ContainsKey("CMC" + i))
                ES2.Save(int.Parse(dic["CMC" + i]), _saveFileName + "CMC" + i);
        }

        if (dic.ContainsKey("CurCp"))
            ES2.Save(int.Parse(dic["CurCp"]), _saveFileName + "CurCp");

        if (dic.ContainsKey("CurSg"))
            ES2.Save(int.Parse(dic["CurSg"]), _saveFileName + "CurSg");

        if (dic.ContainsKey("CurMon"))
            ES2.Save(int.Parse(dic["CurMon"]), _saveFileName + "CurMon");
    }

    /// <summary>
    /// The argument is a chapter index, so _achieveIds needs one ID per chapter, and the reported
    /// progress is that chapter's raw best stage.
    /// </summary>
    void CheckAchieve(int stage)
    {
        Social.ReportProgress(_achieveIds[stage], _chapterMaxStage[stage], null);
    }
}
