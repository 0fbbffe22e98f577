/*
 * Handles one category of mergeable field items, chosen by _type: it merges two items into a
 * higher tier with random bonus outcomes, spawns default items after a short delay, records the
 * highest tier reached and triggers stage checks, and saves and restores the field. DeleteObject
 * and CreateDefultEquip play a pooled effect at once, then start WaitCheckCoroutine or
 * WaitCoroutine, which take the item from EquipObjectPool and parent it under
 * _gameManager._tapForder. Awake must run first, because every path uses the managers it caches.
 * TimeSave writes tags that LoadEquip, NanooSave and NanooLoad read back with the same key scheme.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquipWeapon : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake from the parent's ParentComponent, except _playerWpState, which comes from
    /// this object, so they are null until Awake runs.
    /// </summary>
    protected EquipChange _equipChange;
    protected GameManager _gameManager;
    protected PlayerState _playerState;
    protected SoundManager _soundManager;
    protected PlayerWpState _playerWpState;
    protected PopUpManager _popUpManager;
    protected StageManager _stageManager;
    
    public WeaponBook _weaponBook;
    public EquipStar _equipStar;
    /// <summary>
    /// Item prefabs indexed by tier minus one: tier n is _objects[n - 1], so merging two tier-3
    /// items yields _objects[3], which is tier 4.
    /// </summary>
    public GameObject[] _objects;
    /// <summary>
    /// Display names, indexed by tier minus one like _objects.
    /// </summary>
    public Text[] _objectsName;
    /// <summary>
    /// Indexed by _playerState._warriorId; the entry shows the highest tier reached.
    /// </summary>
    public SpriteRenderer[] _objectSprite;
    /// <summary>
    /// Tiers are 1-based; _maxMakeTearLevel is the highest tier reached and is saved under "MMTLv"
    /// + _type.
    /// </summary>
    public int _maxTearLevel; 
    public int _maxMakeTearLevel;
    public int _defaultTearLevel;
    /// <summary>
    /// Chance out of 200 for a merge to keep the dragged item, e.g. 10 gives 5%.
    /// </summary>
    public int _makeSaveRate; 
    public double _maxMakeTearPower;
    /// <summary>
    /// Chance out of 1000 for a merge to also create a star item.
    /// </summary>
    public int _combineStarRate; 
    /// <summary>
    /// Picks the field folder and is appended to every save tag, so each type keeps its own
    /// entries.
    /// </summary>
    public int _type;

    /// <summary>
    /// Each ES2 call appends a tag to this prefix.
    /// </summary>
    private string _saveFilename = "Save.txt?tag=";
    private ES2Data _loadData;
    /// <summary>
    /// Reused so each yield does not allocate a new WaitForSeconds.
    /// </summary>
    private WaitForSeconds waitCoroutineTime= new WaitForSeconds(0.25f);
    private WaitForSeconds changeTime01 = new WaitForSeconds(0.5f);
    private WaitForSeconds changeTime02 = new WaitForSeconds(0.3f);
    /// <summary>
    /// Scratch lists for TimeSave, cleared at the start of each save.
    /// </summary>
    private List<GameObject> equipList = new List<GameObject>();
    private List<GameObject> goblineList = new List<GameObject>();

    protected virtual void Awake()
    {
        _equipChange = transform.parent.GetComponent<EquipChange>();

        _gameManager = transform.parent.GetComponent<ParentComponent>()._gameManager;
        _playerState = transform.parent.GetComponent<ParentComponent>()._playerState;
        _soundManager = transform.parent.GetComponent<ParentComponent>()._soundManager;
        _popUpManager = transform.parent.GetComponent<ParentComponent>()._popUpManager;
        _stageManager = transform.parent.GetComponent<ParentComponent>()._stageManager;
        _playerWpState = GetComponent<PlayerWpState>();
    }
    protected virtual void OnEnable()
    {
        // TimeSave handles both the timed save event and the coroutine save event.
        SaveLoadData.TimeSaveEvent += new SaveLoadData.SaveEventHandler(TimeSave);
        SaveLoadData.CoroutineSaveEvent += new SaveLoadData.SaveEventHandler(TimeSave);
        SaveLoadData.LoadEventEquip += new SaveLoadData.LoadEventHandler(LoadEquip);

        NaNooManager.NanooSaveEvent += new NaNooManager.NanooSaveEventHandler(NanooSave);
        NaNooManager.NanooLoadEvent += new NaNooManager.NanooLoadEventHandler(NanooLoad);
    }

    /// <summary>
    /// Merges obj into colObj at boomTr; auto tells whether an automatic move or a drag triggered
    /// the merge.
    /// </summary>
    public virtual void DeleteObject(int type, int tearLv, GameObject obj, GameObject colObj, Vector2 boomTr,bool auto)
    {
        MouseEventEquip mainEvent = obj.GetComponent<MouseEventEquip>();
        MouseEventEquip colEvent = colObj.GetComponent<MouseEventEquip>();

        bool mainMoving = mainEvent._autoMoving;
        bool colMoving = colEvent._autoMoving;

        // The result goes into the pocket of the target item, not the dragged one.
        int pocketNum = colEvent._pocketNum;

        // Clamps the effect point into [_moveYPosDown, _moveYPosUp], e.g. y 4 with an upper bound
        // of 3 becomes 3.
        if (boomTr.y > mainEvent._moveYPosUp)
        {
            boomTr = new Vector2(boomTr.x, mainEvent._moveYPosUp);
        }
        else if (boomTr.y < mainEvent._moveYPosDown)
        {
            boomTr = new Vector2(boomTr.x, mainEvent._moveYPosDown);
        }

        // A manual merge is cancelled if either item is auto-moving, and an auto merge is
        // cancelled unless both are. A cancel clears the flag on both items.
        if (!auto)
        {
            if (mainMoving || colMoving)
            {
                obj.GetComponent<MouseEventEquip>()._autoMoving = colObj.GetComponent<MouseEventEquip>()._autoMoving = false;
                return;
            }
        }
        else if (!mainMoving || !colMoving)
        {
            obj.GetComponent<MouseEventEquip>()._autoMoving = colObj.GetComponent<MouseEventEquip>()._autoMoving = false;
            return;
        }
        bool fastObj = false;

        _gameManager.StartObjPool(_gameManager._boomPrefab, boomTr, _gameManager._tapForder[type].transform, null);

        //끌어서 합성할때 일정 확률로 변이장비 생성
        if (Random.Range(0, 200) < _makeSaveRate && tearLv < (_maxMakeTearLevel - 5))
        {
            //무기를 변이무기로 바꿔줌.
            Vector2 makeTr = new Vector2(obj.transform.position.x + 1, obj.transform.position.y);

            // This branch keeps obj and moves it one unit right with extra effects instead of
            // pooling it, so the put count is not lowered. It needs tearLv below _maxMakeTearLevel
            // - 5.
            _gameManager.StartObjPool(_gameManager._boomPrefab, makeTr, _gameManager._tapForder[type].transform, null);
            obj.transform.position = makeTr;
            _gameManager.StartObjPool(_gameManager._makeSavePrefab, makeTr, _gameManager._tapForder[type].transform, null);

            // Stops the tier-skip roll below, so a kept item always yields the plain next tier.
            fastObj = true;

        }
        else //그외에는 알반적인 합성
        {
            //기존 무기 삭제
            EquipObjectPool.current.PoolObject(obj);
            // The consumed item lowers the put count, and PutNumCalcul refreshes it.
            _gameManager._curPutNum[type]--;
            _gameManager.PutNumCalcul(type);
        }
        //연결 오브젝트 삭제
        EquipObjectPool.current.PoolObject(colObj);

        if (!fastObj)
        {
            // One roll out of 2000 is tested in order. For example, with _makeFastRateArt[1] = 10
            // and _makeFastRateUp + _makeFastRateArt[0] = 50, a roll of 5 skips two tiers, 30
            // skips one tier, and 100 gives the plain next tier.
            int ranNum = Random.Range(0, 2000);
            if (tearLv < (_maxMakeTearLevel - 5) && ranNum < _gameManager._makeFastRateArt[1])
            {
                StartCoroutine(WaitCheckCoroutine(type, _objects[tearLv + 2], boomTr, pocketNum));
                _gameManager.StartObjPool(_gameManager._makeFastPrefab[1], boomTr, _gameManager._tapForder[type].transform, null);
            }
            else if (tearLv < (_maxMakeTearLevel - 5) && ranNum < _gameManager._makeFastRateUp + _gameManager._makeFastRateArt[0])
            {
                StartCoroutine(WaitCheckCoroutine(type, _objects[tearLv + 1], boomTr, pocketNum));
                _gameManager.StartObjPool(_gameManager._makeFastPrefab[0], boomTr, _gameManager._tapForder[type].transform, null);
            }
            else
            {
                StartCoroutine(WaitCheckCoroutine(type, _objects[tearLv], boomTr, pocketNum));
            }
        }
        else
        {
            StartCoroutine(WaitCheckCoroutine(type, _objects[tearLv], boomTr, pocketNum));
        }

        // A manual merge always qualifies for the star roll, but an auto merge qualifies only
        // while _anvilSkill is set.
        if (Random.Range(0, 1000) < _combineStarRate)
        {
            if (!auto || _gameManager._anvilSkill)
            {
                _equipStar.CreateDefultEquip(type, 2);
            }
        }
    }
    /// <summary>
    /// The put count and the effect update at once, and the item appears after waitCoroutineTime.
    /// </summary>
    public virtual void CreateDefultEquip(int type, Vector2 tr, bool auto)
    {
        _gameManager._curPutNum[type]++;
        _gameManager.PutNumCalcul(type);
        _gameManager.StartObjPool(_gameManager._boomPrefab, tr, _gameManager._tapForder[type].transform, null);

        StartCoroutine(WaitCoroutine(type, tr, auto));
    }
    protected virtual IEnumerator WaitCoroutine(int type, Vector2 tr, bool auto)
    {
        yield return waitCoroutineTime;

        // Turns the tier into an index, e.g. _defaultTearLevel 1 gives _objects[0].
        int tearLv = _defaultTearLevel - 1;

        _soundManager._boom.PlaySound();
        GameObject equipNowObj = EquipObjectPool.current.GetObject(_objects[tearLv]);
        equipNowObj.transform.position = new Vector3(tr.x, tr.y);
        equipNowObj.transform.parent = _gameManager._tapForder[type].transform;
        equipNowObj.SetActive(true);

        MouseEventEquip equipNowObjMouse = equipNowObj.GetComponent<MouseEventEquip>();
        equipNowObjMouse._pocketNum = _gameManager._curPocket;
        equipNowObjMouse._oriPos = tr;
        // _movePos is 15 units left of _oriPos, e.g. tr (2, -1) gives (-13, -1).
        equipNowObjMouse._movePos = new Vector2(tr.x - 15, tr.y);

        if (_playerWpState._artifact)
        {
            _playerWpState.TotalValue();
        }
    }

    /// <summary>
    /// Lets other objects start the coroutine on this component.
    /// </summary>
    public virtual void StartWaitCheckCoroutine(int type, GameObject obj, Vector2 tr, int pocketNum)
    {
        StartCoroutine(WaitCheckCoroutine(type, obj, tr, pocketNum));
    }

    protected virtual IEnumerator WaitCheckCoroutine(int type, GameObject obj, Vector2 tr, int pocketNum)
    {
        yield return waitCoroutineTime;

        _soundManager._boom.PlaySound();
        GameObject newEquip = EquipObjectPool.current.GetObject(obj);
        newEquip.transform.position = new Vector3(tr.x, tr.y);
        newEquip.transform.parent = _gameManager._tapForder[type].transform;
        newEquip.SetActive(true);

        MouseEventEquip newEquipMouse = newEquip.GetComponent<MouseEventEquip>();
        newEquipMouse._pocketNum = pocketNum;
        // The item always appears at tr. For another pocket, _oriPos lies 15 units right of tr;
        // for the current pocket, _movePos lies 15 units left. Either way _oriPos.x - _movePos.x
        // is 15.
        if (newEquipMouse._pocketNum != _gameManager._curPocket)
        {
            newEquipMouse._oriPos = new Vector2(tr.x + 15, tr.y);
            newEquipMouse._movePos = new Vector2(tr.x, tr.y);
        }
        else
        {
            newEquipMouse._oriPos = new Vector2(tr.x, tr.y);
            newEquipMouse._movePos = new Vector2(tr.x - 15, tr.y);
        }
        // Tier 1 skips the recalculation. A tier above _maxMakeTearLevel is a new record, and its
        // name comes from _objectsName[tier - 1].
        if (!newEquipMouse._tearLevel.Equals(1))
        {
            if (newEquipMouse._tearLevel > _maxMakeTearLevel)
            {
                CheckPopUp(newEquipMouse._tearLevel, newEquipMouse._power, newEquip, _objectsName[newEquipMouse._tearLevel - 1].text);
            }
            _playerWpState.TotalValue();
        }
        
    }

    /// <summary>
    /// Records the new maximum tier and power, saves the tier, then updates the book, the popup and
    /// the stage checks.
    /// </summary>
    public virtual void CheckPopUp(int lv, double power, GameObject newObj,string name)
    {
        _maxMakeTearLevel = lv;
        _maxMakeTearPower = power;

        // Passes the zero-based index of the new maximum.
        _weaponBook.BookNewItem(_maxMakeTearLevel-1, _maxTearLevel);

        ES2.Save(_maxMakeTearLevel, _saveFilename + "MMTLv" + _type);
        Sprite sprite = newObj.GetComponent<SpriteRenderer>().sprite;
        _popUpManager.EquipPopUp( sprite,name, _type, _maxMakeTearPower, this,lv);

        // Type 3 calls CheckPetMapLevel. For other types, reaching tier 33 calls CheckMapLevel
        // three times, and any other tier calls it once.
        if ((_type.Equals(3)))
        {
            _stageManager.CheckPetMapLevel();
        }
        else if (_maxMakeTearLevel.Equals(33))
        {
            for (int i = 0; i < 3; i++)
            {
                _stageManager.CheckMapLevel();
            }
        }
        else
        {
            _stageManager.CheckMapLevel();
        }
    }

    public virtual void ChangeEquip(int level, Sprite sp)
    {
        StartCoroutine(ChangePlayerEquip(sp));
    }
    /// <summary>
    /// Starts the box animation, waits 0.5 s for the level-up effect and sound, then waits 0.3 s
    /// more before swapping the sprite, 0.8 s in all.
    /// </summary>
    protected virtual IEnumerator ChangePlayerEquip(Sprite sp)
    {
        _equipChange.BoxAniStart(sp);

        yield return changeTime01;

        EquipObjectPool.current.GetObject(_gameManager._lvUpPrefab).SetActive(true);
        _soundManager._lvUp.PlaySound();

        yield return changeTime02;

        _objectSprite[_playerState._warriorId].sprite = sp;
    }

    /// <summary>
    /// Children of the folder not tagged "ObjPool" count as items. The count goes under "LC" +
    /// _type and each tier under _type + "FLv" + i, in child order; for _type 1, item 2 is "1FLv2".
    /// </summary>
    protected virtual void TimeSave()
    {
        equipList.Clear();
        foreach (Transform equipTr in _gameManager._tapForder[_type].transform)
        {
            if (!equipTr.CompareTag("ObjPool"))
            {
                equipList.Add(equipTr.gameObject);
            }
        }
        ES2.Save(equipList.Count, _saveFilename + "LC" + _type);

        int count = 0;

        for (int i = 0; i < equipList.Count; i++)
        {
            MouseEventEquip equipObjMouse = equipList[i].GetComponent<MouseEventEquip>();
            ES2.Save(equipObjMouse._tearLevel, _saveFilename + _type + "FLv" + i);

            // CurPN counts only items with a tier above 0; LoadEquip spawns tier 0 from
            // _equipStar.
            if (equipObjMouse._tearLevel > 0)
            {
                count++;
            }
        }
        ES2.Save(count, _saveFilename + "CurPN" + _type);

        goblineList.Clear();
        // Bags are children tagged "ObjPool" that have a MouseEventGobline; each one's tier is
        // saved under _type + "GoFLv" + i.
        foreach (Transform equipTr in _gameManager._tapForder[_type].transform)
        {
            if (equipTr.CompareTag("ObjPool"))
            {
                MouseEventGobline mouseEventGobline = equipTr.GetComponent<MouseEventGobline>();
                if (mouseEventGobline != null)
                {
                    goblineList.Add(equipTr.gameObject);
                }
            }
        }
        ES2.Save(goblineList.Count, _saveFilename + "CurGo" + _type);

        if (goblineList.Count > 0)
        {
            for (int i = 0; i < goblineList.Count; i++)
            {
                ES2.Save(goblineList[i].GetComponent<MouseEventGobline>()._tearLevel, _saveFilename + _type + "GoFLv" + i);
            }
        }
    }
    protected virtual void LoadEquip(ES2Data es2data)
    {
        _loadData = es2data;

        // ID is read first because the sprite lookups below index by _warriorId.
        if (es2data.TagExists("ID"))
        {
            _playerState._warriorId = es2data.Load<int>("ID");
        }

        // When no MMTLv tag exists, FirstLoad places a starting item instead.
        if (es2data.TagExists("MMTLv" + _type))
        {
            _maxMakeTearLevel = es2data.Load<int>("MMTLv" + _type);
            _maxMakeTearPower = _objects[_maxMakeTearLevel - 1].GetComponent<MouseEventEquip>()._power;

            // Type 3 has no sprite entry to update.
            if (!_type.Equals(3))
            {
                _objectSprite[_playerState._warriorId].sprite = _objects[_maxMakeTearLevel - 1].GetComponent<SpriteRenderer>().sprite;
            }
        }
        else
        {
            FirstLoad();
        }
        if (es2data.TagExists("CurPN" + _type))
        {
            _gameManager._curPutNum[_type] = es2data.Load<int>("CurPN" + _type);
            _gameManager._curPutNumText[_type].text = _gameManager._curPutNum[_type].ToString();
        }
        

        if (es2data.TagExists("LC" + _type))
        {
            int lc= es2data.Load<int>("LC" + _type);
            
            for (int i = 0; i < lc; i++)
            {
                // A missing FLv tag defaults to tier 1, and tier 0 spawns _equipStar._objects[0].
                // Any FPo or FTr tag for this index is deleted, and no position is set here.
                int flv = 1;
                if (es2data.TagExists(_type + "FLv" + i))
                {
                    flv = es2data.Load<int>(_type + "FLv" + i);
                }
                if (es2data.TagExists(_type + "FPo" + i))
                {
                    ES2.Delete(_saveFilename + _type + "FPo" + i);
                }
                if (es2data.TagExists(_type + "FTr" + i))
                {
                    ES2.Delete(_saveFilename + _type + "FTr" + i);
                }

                GameObject equipNow;

                if (!flv.Equals(0))
                {
                    equipNow = EquipObjectPool.current.GetObject(_objects[flv-1]);
                }
                else
                {
                    equipNow = EquipObjectPool.current.GetObject(_equipStar._objects[0]);
                }

                equipNow.transform.parent = _gameManager._tapForder[_type].transform;
                equipNow.SetActive(true);

                // A stored item above the recorded maximum raises it, so MMTLv, power and sprite
                // stay in step with the field.
                if (flv > _maxMakeTearLevel)
                {
                    _maxMakeTearLevel = flv;
                    ES2.Save(_maxMakeTearLevel, _saveFilename + "MMTLv" + _type);

                    _maxMakeTearPower = _objects[_maxMakeTearLevel - 1].GetComponent<MouseEventEquip>()._power;

                    if (!_type.Equals(3))
                    {
                        _objectSprite[_playerState._warriorId].sprite = _objects[_maxMakeTearLevel - 1].GetComponent<SpriteRenderer>().sprite;
                    }
                }
            }
        }

        // Runs after all items are spawned so it sees the restored field.
        _playerWpState.RootValue();

        if (es2data.TagExists("CurGo" + _type))
        {
            int countGo = es2data.Load<int>("CurGo" + _type);

            if(countGo > 0)
            {
                for (int i = 0; i < countGo; i++)
                {
                    if (es2data.TagExists(_type + "GoFLv" + i))
                    {
                        // Indices without a GoFLv tag are skipped. Each bag is placed at random
                        // within the _makeHammerXpos and _makeHammerYpos ranges.
                        GameObject goblingNow = EquipObjectPool.current.GetObject(_gameManager._goblineBagPrefab);
                        goblingNow.GetComponent<MouseEventGobline>()._tearLevel = es2data.Load<int>(_type + "GoFLv" + i);
                        goblingNow.transform.position = new Vector2(Random.Range(_gameManager._makeHammerXpos[0], _gameManager._makeHammerXpos[1]),
                                                                    Random.Range(_gameManager._makeHammerYpos[0], _gameManager._makeHammerYpos[1]));
                        goblingNow.transform.parent = _gameManager._tapForder[_type].transform;
                        goblingNow.SetActive(true);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Places one tier-1 item at (0, -2.5), with _movePos 15 units left, and saves the current
    /// _maxMakeTearLevel as MMTLv.
    /// </summary>
    protected virtual void FirstLoad()
    {
        GameObject equipNowObj = EquipObjectPool.current.GetObject(_objects[0]);
        equipNowObj.transform.position = new Vector2(0,-2.5f);
        equipNowObj.transform.parent = _gameManager._tapForder[_type].transform;

        MouseEventEquip equipNowObjMouse = equipNowObj.GetComponent<MouseEventEquip>();
        equipNowObjMouse._pocketNum = _gameManager._curPocket;
        equipNowObjMouse._oriPos = equipNowObj.transform.position;
        equipNowObjMouse._movePos = new Vector2(-15, -2.5f);
        equipNowObj.SetActive(true);

        ES2.Save(_maxMakeTearLevel, _saveFilename + "MMTLv" + _type);
    }
    protected virtual void NanooSave(ES2Data es2data, Dictionary<string, string> dic)
    {
        // Dictionary.Add throws on a duplicate key, so ID, which has no _type suffix, is added
        // only by the _type 0 instance.
        if (es2data.TagExists("ID") && _type.Equals(0))
        {
            dic.Add("ID", _playerState._warriorId.ToString());
        }
        if (es2data.TagExists("MMTLv" + _type))
        {
            // Writes the in-memory maximum, not the stored one.
            dic.Add("MMTLv" + _type, _maxMakeTearLevel.ToString());
        }

        if (es2data.TagExists("LC" + _type))
        {
            dic.Add("LC" + _type, es2data.Load<int>("LC" + _type).ToString());
        }
        if (es2data.TagExists("CurPN" + _type))
        {
            dic.Add("CurPN" + _type, es2data.Load<int>("CurPN" + _type).ToString());
        }

        // A save with no LC entry for this type (e.g. after DeleteAll) holds no field items.
        int lc = es2data.TagExists("LC" + _type) ? es2data.Load<int>("LC" + _type) : 0;
        
        for (int i = 0; i < lc; i++)
        {
            if (es2data.TagExists(_type + "FLv" + i))
            {
                dic.Add(_type + "FLv" + i, es2data.Load<int>(_type + "FLv" + i).ToString());
            }
        }

        if (es2data.TagExists("CurGo" + _type))
        {
            int countGo = es2data.Load<int>("CurGo" + _type);
            dic.Add("CurGo" + _type, countGo.ToString());
            if (countGo > 0)
            {
                for (int i = 0; i < countGo; i++)
                {
                    if (es2data.TagExists(_type + "GoFLv" + i))
                    {
                        dic.Add(_type + "GoFLv" + i, es2data.Load<int>(_type + "GoFLv" + i).ToString());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes each value in dic back to ES2 as an int under the tag NanooSave used. int.Parse
    /// throws on text that is not a number.
    /// </summary>
    private void NanooLoad(Dictionary<string, string> dic)
    {
        if (dic.ContainsKey("ID") && _type.Equals(0))
        {
            ES2.Save(int.Parse(dic["ID"]), _saveFilename + "ID");
        }

        if (dic.ContainsKey("MMTLv" + _type))
        {
            ES2.Save(int.Parse(dic["MMTLv" + _type]), _saveFilename + "MMTLv" + _type);
        }


        if (dic.ContainsKey("LC" + _type))
        {
            ES2.Save(int.Parse(dic["LC" + _type]), _saveFilename + "LC" + _type);
        }
        if (dic.ContainsKey("CurPN" + _type))
        {
            ES2.Save(int.Parse(dic["CurPN" + _type]), _saveFilename + "CurPN" + _type);
        }

        // FLv entries are restored for indices below the LC value.
        for (int i = 0; i < int.Parse(dic["LC" + _type]); i++)
        {
            if (dic.ContainsKey(_type + "FLv" + i))
            {
                ES2.Save(int.Parse(dic[_type + "FLv" + i]), _saveFilename + _type + "FLv" + i);
            }
        }

        if (dic.ContainsKey("CurGo" + _type))
        {
            ES2.Save(int.Parse(dic["CurGo" + _type]), _saveFilename + "CurGo" + _type);

            for (int i = 0; i < int.Parse(dic["CurGo" + _type]); i++)
            {
                if (dic.ContainsKey(_type + "GoFLv" + i))
                {
                    ES2.Save(int.Parse(dic[_type + "GoFLv" + i]), _saveFilename + _type + "GoFLv" + i);
                }
            }
        }
    }

    /// <summary>
    /// A whole number prints plainly, e.g. 3f gives "3". Otherwise "N2" gives two decimals with
    /// group separators, e.g. 1234.5f gives "1,234.50" in en-US.
    /// </summary>
    protected virtual string GetN2(float value)
    {
        string text = string.Empty;

        if (value == (int)value)
        {
            text = value.ToString();
        }
        else
        {
            text = value.ToString("N2");
        }

        return text;
    }
}
/// <summary>
/// 내가 클릭한 오브젝트 레벨과 필드에 있는 레벨을 비교해서 최고 레벨순으로 정렬
/// </summary>
class FieldPetSort : IComparer<GameObject>
{
    /// <summary>
    /// For tiers 3 and 5, x.CompareTo(y) is -1, which becomes 1, so the tier-5 object sorts first.
    /// </summary>
    int IComparer<GameObject>.Compare(GameObject objA, GameObject objB)
    {
        int x = objA.GetComponent<MouseEventEquip>()._tearLevel;
        int y = objB.GetComponent<MouseEventEquip>()._tearLevel;
        return -1 * x.CompareTo(y);
        // x,y를 비교하는 아이를 a,b로 만들어 CompareTo를 비교하며 오름차순으로 만든다.
        //-1을 곱해서 내림차순으로 만든다.
    }
}
