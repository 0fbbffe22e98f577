using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Central game state: coins and diamonds, current tab and pocket, field counts, the spawn area,
/// effect prefabs and the main menu buttons.
/// </summary>
public class GameManager : MonoBehaviour
{
    public delegate void MoveEventHandler();
    public static event MoveEventHandler MoveEvent;

    private string _saveFileName = "Save.txt?tag=";
    private PopUpManager _popUpManager;
    private PlayerState _playerState;
    private BigNumber _bigNumber;
    private EquipWeapon[] _equips;

    public double _coin;
    public double _diamond;
    public double _totalCoin;
    public Text _coinText;
    public Text _diamondText;
    public Animator _diamondScaleAni;
    public int[] _getCoinRate;
    public int _rewardCoin;
    public GameObject[] _boxCoinPrefab;
    public int _PrefabNum;

    public GameObject[] _mainPanel;
    public GameObject _moreMenu;
    public GameObject[] _tapForder;
    public int _curTap;
    public int _curPocket;
    public int[] _curPutNum;
    public Text[] _curPutNumText;
    public int _maxPutNum;

    public Animator[] _hammer;
    public float[] _makeHammerXpos;
    public float[] _makeHammerYpos;
    public AutoMakeOnOff _autoMakeOnOff;
    public AutoCombineOnOff _autoCombineOnOff;
    public GameObject[] _makeDoubleIcon;
    public float _makeDelayTime;
    public float _artifactSpeed;
    public int _makeFastRateUp;
    public int[] _makeFastRateArt;
    public bool _anvilSkill;
    public float _anvilSkillTime;

    public double[] _warriorPrice;
    public bool[] _warriorBuy;
    public bool _iphoneX;
    public bool _s8Plus;

    public GameObject _boomPrefab;
    public GameObject _makeSavePrefab;
    public GameObject[] _makeFastPrefab;
    public GameObject _makeStarPrefab;
    public GameObject _combineStarPrefab;
    public GameObject _bonusStarPrefab;
    public GameObject _lvUpPrefab;
    public GameObject _goblineBagPrefab;

    private void Awake()
    {
        _popUpManager = transform.root.GetComponent<ParentComponent>()._popUpManager;
        _playerState = transform.root.GetComponent<ParentComponent>()._playerState;
        _equips = transform.root.GetComponent<ParentComponent>()._equips;
        _bigNumber = transform.root.GetComponent<BigNumber>();
    }

    private void OnEnable()
    {
        SaveLoadData.TimeSaveEvent += Save;
        SaveLoadData.LoadEventManager += Load;
        NaNooManager.NanooSaveEvent += NanooSave;
        NaNooManager.NanooLoadEvent += NanooLoad;
    }

    /// <summary>
    /// The anvil button. The hammer's clip event (AniEvent.HammerAniEvent) makes the piece.
    /// </summary>
    public void ClickMakeBtn()
    {
        Hammer(_curTap, "Hammer");
    }

    /// <summary>
    /// The auto-make countdown runs once, so it is restarted here.
    /// </summary>
    public void AutoMakeButton(int tap)
    {
        Hammer(tap, "AutoHammer");
        Restart(_autoMakeOnOff);
    }

    void Hammer(int tap, string trigger)
    {
        if (HasRoom(tap))
        {
            _hammer[tap].transform.position = RandomPos();
            _hammer[tap].SetTrigger(trigger);
        }
    }

    /// <summary>
    /// A collected item drop puts one default piece of its type on the field, like a make.
    /// </summary>
    public void GetItem(int hammerType)
    {
        if (HasRoom(hammerType))
        {
            _equips[hammerType].CreateDefultEquip(hammerType, RandomPos(), false);
        }
    }

    /// <summary>
    /// Whether the field of type has room for one more piece (EquipWeapon.CreateDefultEquip counts
    /// it when it is made), or shows caution 2 when the field is full.
    /// </summary>
    bool HasRoom(int type)
    {
        if (_curPutNum[type] < _maxPutNum)
        {
            return true;
        }
        _popUpManager.CautionPopUp(2);
        return false;
    }

    Vector2 RandomPos()
    {
        return new Vector2(Random.Range(_makeHammerXpos[0], _makeHammerXpos[1]), Random.Range(_makeHammerYpos[0], _makeHammerYpos[1]));
    }

    /// <summary>
    /// A countdown starts in its OnEnable.
    /// </summary>
    void Restart(AutoMakeOnOff timer)
    {
        timer.gameObject.SetActive(false);
        timer.gameObject.SetActive(true);
    }

    /// <summary>
    /// Pairs pieces of equal tier on the tab, leaving out stars (tier 0) and the max tier. A pair
    /// in the current pocket meets in the middle, a pair in another pocket merges unseen, and
    /// across pockets the piece outside the current pocket flies to its partner.
    /// </summary>
    public void AutoCombineButton(int tap)
    {
        List<MouseEventEquip> pieces = new List<MouseEventEquip>();
        foreach (Transform equipTr in _tapForder[tap].transform)
        {
            if (!equipTr.CompareTag("ObjPool"))
            {
                MouseEventEquip piece = equipTr.GetComponent<MouseEventEquip>();
                if (piece._tearLevel > 0 && piece._tearLevel < piece._equip._maxTearLevel && !piece._autoMoving)
                {
                    pieces.Add(piece);
                }
            }
        }
        for (int i = 0; i < pieces.Count; i++)
        {
            MouseEventEquip a = pieces[i];
            for (int j = i + 1; j < pieces.Count && !a._autoMoving; j++)
            {
                MouseEventEquip b = pieces[j];
                if (!b._autoMoving && a._tearLevel == b._tearLevel && a.gameObject.activeSelf && b.gameObject.activeSelf)
                {
                    a._autoMoving = b._autoMoving = true;
                    if (a._pocketNum == b._pocketNum)
                    {
                        if (a._pocketNum == _curPocket) a.CurMove(b.gameObject, b._mouseButtonDown);
                        else a.NoAniMove(b.gameObject, b._mouseButtonDown);
                    }
                    else if (a._pocketNum == _curPocket) b.PocketMove(a.gameObject, a._mouseButtonDown);
                    else a.PocketMove(b.gameObject, b._mouseButtonDown);
                }
            }
        }
        Restart(_autoCombineOnOff);
    }

    /// <summary>
    /// The bag buttons: every enabled piece moves in or out of view for the new pocket.
    /// </summary>
    public void ClickPocketBtn(int num)
    {
        _curPocket = num;
        if (MoveEvent != null)
        {
            MoveEvent();
        }
    }

    public void PutNumCalcul(int type)
    {
        _curPutNumText[type].text = _curPutNum[type].ToString();
    }

    /// <summary>
    /// Auto-make delay: the base delay shortened by the artifact percentage, halved while a
    /// make-double buff icon shows.
    /// </summary>
    public void MakeSpeedCalculate()
    {
        float delay = _makeDelayTime * (1 - _artifactSpeed / 100);
        for (int i = 0; i < _makeDoubleIcon.Length; i++)
        {
            if (_makeDoubleIcon[i].activeSelf)
            {
                delay *= 0.5f;
                break;
            }
        }
        _autoMakeOnOff._delayTime = delay;
    }

    /// <summary>
    /// The anvil skill button: drops a star, and for _anvilSkillTime seconds auto merges may grant
    /// stars too. Its cooldown starts like the crazy mode's.
    /// </summary>
    public void AnvilSkillStart()
    {
        _playerState._skillOnOff[1].AutoClick();
        Restart(_playerState._skillOnOff[1]);
        transform.root.GetComponent<ParentComponent>()._equipStar.CreateDefultEquip(_curTap, 1);
        StartCoroutine(AnvilSkillCoroutine());
    }

    IEnumerator AnvilSkillCoroutine()
    {
        _anvilSkill = true;
        yield return new WaitForSeconds(_anvilSkillTime);
        _anvilSkill = false;
    }

    /// <summary>
    /// Takes prefab from the pool and shows it at pos under parent; sp, when given, replaces its
    /// sprite.
    /// </summary>
    public GameObject StartObjPool(GameObject prefab, Vector2 pos, Transform parent, Sprite sp)
    {
        GameObject obj = EquipObjectPool.current.GetObject(prefab);
        obj.transform.position = pos;
        obj.transform.parent = parent;
        if (sp != null)
        {
            obj.GetComponent<SpriteRenderer>().sprite = sp;
        }
        obj.SetActive(true);
        return obj;
    }

    public void Destroyer(GameObject obj)
    {
        EquipObjectPool.current.PoolObject(obj);
    }

    public void SetActiveFalse(GameObject obj)
    {
        obj.SetActive(false);
    }

    public void ShowPowertext(bool up, Text text, double value, Animator scaleAni)
    {
        text.text = _bigNumber.ChangeBigNumber(value);
        if (up)
        {
            scaleAni.SetTrigger("Scale");
        }
    }

    public void StartItemMoveAniCoroutine(int itemMove, GameObject box, Vector3 pos, string move, string lastMove)
    {
        StartCoroutine(ItemMoveAniCoroutine(itemMove, box, pos, move, lastMove));
    }

    /// <summary>
    /// itemMove boxes fly from pos one by one, the last with its own trigger; their clips return
    /// them to the pool. Then the coin text shows the new balance.
    /// </summary>
    IEnumerator ItemMoveAniCoroutine(int itemMove, GameObject box, Vector3 pos, string move, string lastMove)
    {
        for (int i = 0; i < itemMove; i++)
        {
            StartObjPool(box, pos, null, null).GetComponent<Animator>().SetTrigger(i == itemMove - 1 ? lastMove : move);
            yield return new WaitForSeconds(0.1f);
        }
        _coinText.text = _bigNumber.ChangeBigNumber(_coin);
    }

    /// <summary>
    /// Main panel num shows and the others hide. Panels 0-3 are the forges of the four types, so
    /// they also switch the tab and its field.
    /// </summary>
    public void ClickMainBtn(int num)
    {
        for (int i = 0; i < _mainPanel.Length; i++)
        {
            _mainPanel[i].SetActive(i == num);
        }
        if (num < _tapForder.Length)
        {
            _curTap = num;
            for (int i = 0; i < _tapForder.Length; i++)
            {
                _tapForder[i].SetActive(i == num);
            }
        }
    }

    public void ClickMoreBtn()
    {
        _moreMenu.SetActive(!_moreMenu.activeSelf);
    }

    public void ClickBackBtn()
    {
        ClickMainBtn(_curTap);
    }

    /// <summary>
    /// Buys the warrior shown in the character panel for diamonds; only false is ever passed.
    /// </summary>
    public void BuyWarriorBtn(bool flag)
    {
        int id = _playerState._showWarriorId;
        if (_diamond >= _warriorPrice[id])
        {
            _diamond -= _warriorPrice[id];
            _diamondText.text = _bigNumber.ChangeBigNumber(_diamond);
            ES2.Save(_diamond, _saveFileName + "Dia");
            _warriorBuy[id] = true;
            ES2.Save(true, _saveFileName + "WBuy" + id);
            _playerState._buyBtn.SetActive(false);
        }
        else
        {
            _popUpManager.CautionPopUp(1);
        }
    }

    void Save()
    {
        ES2.Save(_coin, _saveFileName + "Coin");
        ES2.Save(_diamond, _saveFileName + "Dia");
    }

    /// <summary>
    /// Artifacts load first, so the make speed is recomputed here with their bonus.
    /// </summary>
    void Load(ES2Data es2data)
    {
        if (es2data.TagExists("Coin"))
        {
            _coin = es2data.Load<double>("Coin");
        }
        if (es2data.TagExists("Dia"))
        {
            _diamond = es2data.Load<double>("Dia");
        }
        for (int i = 0; i < _warriorBuy.Length; i++)
        {
            if (es2data.TagExists("WBuy" + i))
            {
                _warriorBuy[i] = true;
            }
        }
        _coinText.text = _bigNumber.ChangeBigNumber(_coin);
        _diamondText.text = _bigNumber.ChangeBigNumber(_diamond);
        MakeSpeedCalculate();
    }

    void NanooSave(ES2Data es2data, Dictionary<string, string> dic)
    {
        if (es2data.TagExists("Coin"))
        {
            dic.Add("Coin", _coin.ToString());
        }
        if (es2data.TagExists("Dia"))
        {
            dic.Add("Dia", _diamond.ToString());
        }
        for (int i = 0; i < _warriorBuy.Length; i++)
        {
            if (es2data.TagExists("WBuy" + i))
            {
                dic.Add("WBuy" + i, "1");
            }
        }
    }

    /// <summary>
    /// Cloud values go to the save file only; they take effect on the next Load.
    /// </summary>
    void NanooLoad(Dictionary<string, string> dic)
    {
        if (dic.ContainsKey("Coin"))
        {
            ES2.Save(double.Parse(dic["Coin"]), _saveFileName + "Coin");
        }
        if (dic.ContainsKey("Dia"))
        {
            ES2.Save(double.Parse(dic["Dia"]), _saveFileName + "Dia");
        }
        for (int i = 0; i < _warriorBuy.Length; i++)
        {
            if (dic.ContainsKey("WBuy" + i))
            {
                ES2.Save(true, _saveFileName + "WBuy" + i);
            }
        }
    }
}
