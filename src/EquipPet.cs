/*
 * Equipment handler whose equips also drive a set of pet objects: each equip tier maps to a pet
 * prefab, and CheckFieldLevel keeps the pets under _petForder in line with the equips in the
 * type's tab folder. Spawning coroutines take equips from EquipObjectPool, place them, then call
 * CheckFieldLevel; loading does the same. Ground and sky pets fill separate slot lists, counted by
 * _petGroundNum and _petSkyNum.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EquipPet : EquipWeapon
{
    /// <summary>
    /// After a quarter second, spawns an equip of tier _defaultTearLevel at tr in the current
    /// pocket, then rebuilds the pets.
    /// </summary>
    protected override IEnumerator WaitCoroutine(int type, Vector2 tr, bool auto)
    {
        yield return new WaitForSeconds(0.25f);
        this._soundManager._boom.PlaySound();
        // Tiers are 1-based, so tier t sits at _objects[t - 1].
        GameObject equipNowObj = EquipObjectPool.current.GetObject(this._objects[this._defaultTearLevel - 1]);
        equipNowObj.transform.position = tr;
        equipNowObj.SetActive(true);
        equipNowObj.transform.parent = this._gameManager._tapForder[type].transform;
        MouseEventEquip equipNowObjMouse = equipNowObj.GetComponent<MouseEventEquip>();
        equipNowObjMouse._pocketNum = this._gameManager._curPocket;
        equipNowObjMouse._oriPos = tr;
        equipNowObjMouse._movePos = new Vector2(tr.x - 15f, tr.y);
        this.CheckFieldLevel(false);
        if (this._playerWpState._artifact)
        {
            this._playerWpState.TotalValue();
        }
        yield break;
    }

    protected override void LoadEquip(ES2Data es2data)
    {
        // Pets are rebuilt after the base load so they match the equips present after it.
        base.LoadEquip(es2data);
        this.CheckFieldLevel(false);
    }

    public void CheckFieldLevel(bool maxTear)
    {
        List<GameObject> pets = new List<GameObject>();
        // Children tagged ObjPool under _petForder are not treated as pets.
        foreach (Transform pet in this._petForder)
        {
            if (!pet.CompareTag("ObjPool"))
            {
                pets.Add(pet.gameObject);
            }
        }
        // Both lists are sorted so that pet i can be compared with equip i.
        pets.Sort(new UpPetSort());
        List<GameObject> equips = new List<GameObject>();
        foreach (Transform equipTr in this._gameManager._tapForder[this._type].transform)
        {
            if (equipTr.CompareTag("Equip"))
            {
                equips.Add(equipTr.gameObject);
            }
        }
        equips.Sort(new FieldPetSort());
        // At most _maxPutPetNum equips get a pet; 7 equips with a limit of 5 give petCount 5.
        int petCount = equips.Count;
        if (petCount > this._maxPutPetNum)
        {
            petCount = this._maxPutPetNum;
        }
        int sameCount = 0;
        // compareCount is the smaller of petCount and the pet count; e.g. 3 pets against petCount
        // 5 compares 3 pairs, and even if all match the counts differ, so a rebuild follows.
        int compareCount = (petCount >= pets.Count) ? pets.Count : petCount;
        int i = 0;
        while (i < compareCount)
        {
            if (pets[i].GetComponent<Pet>()._tearLevel == equips[i].GetComponent<MouseEventEquip>()._tearLevel)
            {
                sameCount++;
            }
            i++;
        }
        // Nothing changes if every shown slot already has the right pet and no pet is left over;
        // otherwise all pets are pooled and respawned.
        if (sameCount == petCount && pets.Count == petCount)
        {
            return;
        }
        GameObject[] newPets = new GameObject[petCount];
        // Slot counters restart so both kinds fill their position lists from index 0.
        this._petGroundNum = (this._petSkyNum = 0);
        // Every current pet goes back to the pool before one pet per equip is taken out again,
        // using prefab _pets[t - 1] for equip tier t.
        for (int j = 0; j < pets.Count; j++)
        {
            EquipObjectPool.current.PoolObject(pets[j].gameObject);
        }
        for (int k = 0; k < petCount; k++)
        {
            int tearLevel = equips[k].GetComponent<MouseEventEquip>()._tearLevel;
            newPets[k] = EquipObjectPool.current.GetObject(this._pets[tearLevel - 1]);
            newPets[k].transform.position = base.transform.position;
            newPets[k].transform.parent = this._petForder.transform;
            newPets[k].transform.localScale = this._objScalePet;
            newPets[k].GetComponent<Pet>()._posNum = k + 1;
            // Pets tagged PetGround take the next ground slot and all others the next sky slot, so
            // each slot array needs a position for every pet of its kind.
            if (newPets[k].CompareTag("PetGround"))
            {
                newPets[k].transform.position = this._petGroundPos[this._petGroundNum].position;
                this._petGroundNum++;
            }
            else
            {
                newPets[k].transform.position = this._petSkyPos[this._petSkyNum].position;
                this._petSkyNum++;
            }
            newPets[k].SetActive(true);
        }
        // For a new highest tier the first pet in sorted order is hidden; ChangePlayerEquip
        // reactivates hidden pets.
        if (maxTear)
        {
            newPets[0].SetActive(false);
        }
    }

    /// <summary>
    /// Spawns the merge result after a quarter second; _oriPos and _movePos stay 15 units apart,
    /// and which one lands on tr depends on whether pocketNum is the current pocket.
    /// </summary>
    protected override IEnumerator WaitCheckCoroutine(int type, GameObject obj, Vector2 tr, int pocketNum)
    {
        yield return this.waitCheckCoroutineTime;
        this._soundManager._boom.PlaySound();
        GameObject newEquip = EquipObjectPool.current.GetObject(obj);
        newEquip.transform.position = tr;
        newEquip.SetActive(true);
        newEquip.transform.parent = this._gameManager._tapForder[type].transform;
        MouseEventEquip newEquipMouse = newEquip.GetComponent<MouseEventEquip>();
        newEquipMouse._pocketNum = pocketNum;
        if (newEquipMouse._pocketNum != this._gameManager._curPocket)
        {
            newEquipMouse._oriPos = new Vector2(tr.x + 15f, tr.y);
            newEquipMouse._movePos = tr;
        }
        else
        {
            newEquipMouse._oriPos = tr;
            newEquipMouse._movePos = new Vector2(tr.x - 15f, tr.y);
        }
        // A tier-1 result leaves the pets untouched.
        if (!newEquipMouse._tearLevel.Equals(1))
        {
            // A tier above _maxMakeTearLevel opens the popup, rebuilds the pets with the first one
            // hidden, then calls CheckPet.
            if (newEquipMouse._tearLevel > this._maxMakeTearLevel)
            {
                this.CheckPopUp(newEquipMouse._tearLevel, newEquipMouse._power, newEquip, this._objectsName[newEquipMouse._tearLevel - 1].text);
                this.CheckFieldLevel(true);
                this.CheckPet(newEquipMouse._tearLevel);
            }
            else
            {
                this.CheckFieldLevel(false);
            }
        }
        yield break;
    }

    public void CheckPet(int level)
    {
        // The sprite is indexed by _maxMakeTearLevel while the name is indexed by level, both
        // 1-based.
        Sprite sp = this._petImages[this._maxMakeTearLevel - 1];
        this._popUpManager.EquipPopUp(sp, this._objectsName[level - 1].text, this._type, this._maxMakeTearPower, this, level);
    }

    protected override IEnumerator ChangePlayerEquip(Sprite sp)
    {
        yield return this.changePlayerEquipTime;
        // After half a second, each hidden pet other than ObjPool children is shown with a boom
        // effect and sound at its position.
        foreach (Transform pet in this._petForder)
        {
            if (!pet.gameObject.activeInHierarchy && !pet.gameObject.CompareTag("ObjPool"))
            {
                pet.gameObject.SetActive(true);
                this._gameManager.StartObjPool(this._gameManager._boomPrefab, pet.position, null, null);
                this._soundManager._boom.PlaySound();
            }
        }
        yield break;
    }

    protected override void FirstLoad()
    {
        base.FirstLoad();
        // Places one tier-1 pet in the first ground slot without going through CheckFieldLevel, so
        // the slot counters are left unchanged.
        GameObject pet = EquipObjectPool.current.GetObject(this._pets[0]);
        pet.transform.position = this._petGroundPos[0].position;
        pet.transform.parent = this._petForder.transform;
        pet.transform.localScale = this._objScalePet;
        pet.GetComponent<Pet>()._posNum = 1;
        pet.SetActive(true);
    }

    public Transform _petForder;

    public Transform[] _petGroundPos;

    public Transform[] _petSkyPos;

    public GameObject[] _pets;

    public Sprite[] _petImages;

    public int _maxPutPetNum;

    /// <summary>
    /// Ground slots used by the last rebuild, reset at each rebuild; _petSkyNum does the same for
    /// sky slots.
    /// </summary>
    public int _petGroundNum;

    public int _petSkyNum;

    private Vector3 _objScalePet = new Vector3(1f, 1f, 1f);

    private WaitForSeconds waitCheckCoroutineTime = new WaitForSeconds(0.25f);

    private WaitForSeconds changePlayerEquipTime = new WaitForSeconds(0.5f);
}
