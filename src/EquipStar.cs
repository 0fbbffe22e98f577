/*
 * Star handler that rolls a tier for one of four weapon types and asks that type's EquipWeapon to
 * spawn it. Awake loads StarTable and copies the four handlers from the parent. DeleteObject pools
 * the merged pair and rolls against the table; ClickGoblineBag spawns a given tier;
 * CreateDefultEquip spawns this object's first equip after effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EquipStar : EquipWeapon
{
    protected override void Awake()
    {
        base.Awake();
        // Table rows are read as dictionaries keyed by column name, such as Rank22.
        this._starTable = CSVReader.Read("StarTable");
        // Four handlers, one per weapon type, taken by index from the parent's
        // ParentComponent._equips.
        for (int i = 0; i < this._equipWeapon.Length; i++)
        {
            this._equipWeapon[i] = base.transform.parent.GetComponent<ParentComponent>()._equips[i];
        }
    }

    /// <summary>
    /// Overridden empty so the base OnEnable does not run here.
    /// </summary>
    protected override void OnEnable()
    {
    }

    public override void DeleteObject(int typeNum, int lv, GameObject obj, GameObject colObj, Vector2 boomTr, bool auto)
    {
        this._gameManager.StartObjPool(this._gameManager._boomPrefab, boomTr, this._gameManager._tapForder[typeNum].transform, null);
        // Rolled tiers span at most 25 values ending at the type's best tier.
        int maxTear = this._equipWeapon[typeNum]._maxMakeTearLevel;
        int defaultTear = 1;
        if (maxTear > 24)
        {
            // Lowest rollable tier; with best tier 30 this is 6, giving rankNum = 24 steps.
            defaultTear = maxTear - 24;
        }
        // The lower end never drops below the type's _defaultTearLevel; e.g. best tier 30 with
        // default 8 gives rankNum 22 and column Rank22.
        if (defaultTear < this._equipWeapon[typeNum]._defaultTearLevel)
        {
            defaultTear = this._equipWeapon[typeNum]._defaultTearLevel;
        }
        int rankNum = maxTear - defaultTear;
        // Roll in 1..1000000 compared against cumulative thresholds in the table column Rank plus
        // rankNum; row i yields tier maxTear - i.
        int randNum = UnityEngine.Random.Range(1, 1000001);
        int[] randRank = new int[rankNum + 1];
        // Both merged objects return to the pool and the type's put count rises before the roll is
        // resolved.
        EquipObjectPool.current.PoolObject(obj);
        EquipObjectPool.current.PoolObject(colObj);
        this._gameManager._curPutNum[typeNum]++;
        this._gameManager.PutNumCalcul(typeNum);
        base.Invoke("SoundYeah", 0.5f);
        int i = 0;
        while (i < randRank.Length)
        {
            randRank[i] = int.Parse(this._starTable[i]["Rank" + rankNum].ToString());
            // If randNum exceeds every threshold in the column, no equip is spawned.
            if (randNum <= randRank[i])
            {
                int makeTear = maxTear - i;
                // Range(0, 200) yields 0 to 199, so bonus stars 10 and 5 give a 15 in 200 chance
                // of one tier higher, offered only while makeTear is more than 5 below the best
                // tier.
                if (UnityEngine.Random.Range(0, 200) < this._bonusStar[0] + this._bonusStar[1] && makeTear < this._equipWeapon[typeNum]._maxMakeTearLevel - 5)
                {
                    // _objects is 0-based, so index makeTear is one tier above makeTear.
                    this._equipWeapon[typeNum].StartWaitCheckCoroutine(typeNum, this._equipWeapon[typeNum]._objects[makeTear], boomTr, this._gameManager._curPocket);
                    this._gameManager.StartObjPool(this._gameManager._bonusStarPrefab, boomTr, this._gameManager._tapForder[typeNum].transform, null);
                }
                else
                {
                    this._equipWeapon[typeNum].StartWaitCheckCoroutine(typeNum, this._equipWeapon[typeNum]._objects[makeTear - 1], boomTr, this._gameManager._curPocket);
                }
                return;
            }
            i++;
        }
    }

    private void SoundYeah()
    {
        this._soundManager._yeah.PlaySound();
    }

    /// <summary>
    /// Spawns this object's own first equip after a quarter second, with _movePos 15 units left of
    /// tr.
    /// </summary>
    protected IEnumerator WaitCoroutine(int typeNum, Vector2 tr)
    {
        yield return this.waitCoroutineTime;
        this._soundManager._boom.PlaySound();
        GameObject equipNowObj = EquipObjectPool.current.GetObject(this._objects[0]);
        equipNowObj.transform.position = tr;
        equipNowObj.SetActive(true);
        equipNowObj.transform.parent = this._gameManager._tapForder[typeNum].transform;
        MouseEventEquip equipNowObjMouse = equipNowObj.GetComponent<MouseEventEquip>();
        equipNowObjMouse._pocketNum = this._gameManager._curPocket;
        equipNowObjMouse._oriPos = tr;
        equipNowObjMouse._movePos = new Vector2(tr.x - 15f, tr.y);
        yield break;
    }

    public void CreateDefultEquip(int typeNum, int skill)
    {
        // Position is random within the hammer x and y ranges; skill 1 or 2 adds a star effect,
        // any other value only the boom.
        Vector2 pos = new Vector2(UnityEngine.Random.Range(this._gameManager._makeHammerXpos[0], this._gameManager._makeHammerXpos[1]), UnityEngine.Random.Range(this._gameManager._makeHammerYpos[0], this._gameManager._makeHammerYpos[1]));
        switch (skill)
        {
            case 1:
                this._gameManager.StartObjPool(this._gameManager._makeStarPrefab, pos, this._gameManager._tapForder[typeNum].transform, null);
                break;
            case 2:
                this._gameManager.StartObjPool(this._gameManager._combineStarPrefab, pos, this._gameManager._tapForder[typeNum].transform, null);
                break;
        }
        this._gameManager.StartObjPool(this._gameManager._boomPrefab, pos, this._gameManager._tapForder[typeNum].transform, null);
        base.StartCoroutine(this.WaitCoroutine(typeNum, pos));
    }

    public void ClickGoblineBag(int typeNum, int tearLevel, GameObject obj, Vector2 boomTr)
    {
        this._gameManager.StartObjPool(this._gameManager._boomPrefab, boomTr, this._gameManager._tapForder[typeNum].transform, null);
        EquipObjectPool.current.PoolObject(obj);
        this._gameManager._curPutNum[typeNum]++;
        this._gameManager.PutNumCalcul(typeNum);
        base.Invoke("SoundYeah", 0.5f);
        // When the bag tier passes the best tier, the book gets indices from the best tier up to
        // tearLevel - 2; best 10 and tier 13 gives 10 and 11.
        if (this._equipWeapon[typeNum]._maxMakeTearLevel < tearLevel)
        {
            for (int i = this._equipWeapon[typeNum]._maxMakeTearLevel; i < tearLevel - 1; i++)
            {
                this._wBook[typeNum].BookNewItem(i, this._equipWeapon[typeNum]._maxTearLevel);
            }
        }
        // A tier under the type's default is raised to the default before spawning.
        if (tearLevel < this._equipWeapon[typeNum]._defaultTearLevel)
        {
            tearLevel = this._equipWeapon[typeNum]._defaultTearLevel;
        }
        this._equipWeapon[typeNum].StartWaitCheckCoroutine(typeNum, this._equipWeapon[typeNum]._objects[tearLevel - 1], boomTr, this._gameManager._curPocket);
    }

    public List<Dictionary<string, object>> _starTable;

    public WeaponBook[] _wBook;

    /// <summary>
    /// Two values summed as the chance out of 200 for a bonus tier.
    /// </summary>
    public int[] _bonusStar;

    public SaveLoadData _saveLoadData;

    /// <summary>
    /// Filled in Awake; the index is the weapon type passed as typeNum.
    /// </summary>
    private EquipWeapon[] _equipWeapon = new EquipWeapon[4];

    private WaitForSeconds waitCoroutineTime = new WaitForSeconds(0.25f);
}
