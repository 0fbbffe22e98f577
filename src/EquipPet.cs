using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EquipPet : EquipWeapon
{
    /// <summary>
    /// Spawns the default-tier item after a short delay, then refreshes the pets to match the
    /// field.
    /// </summary>
    protected override IEnumerator WaitCoroutine(int type, Vector2 tr, bool auto)
    {
        yield return new WaitForSeconds(0.25f);
        this._soundManager._boom.PlaySound();
        GameObject gameObject = EquipObjectPool.current.GetObject(this._objects[this._defaultTearLevel - 1]);
        gameObject.transform.position = tr;
        gameObject.SetActive(true);
        gameObject.transform.parent = this._gameManager._tapForder[type].transform;
        MouseEventEquip component = gameObject.GetComponent<MouseEventEquip>();
        component._pocketNum = this._gameManager._curPocket;
        component._oriPos = tr;
        component._movePos = new Vector2(tr.x - 15f, tr.y);
        this.CheckFieldLevel(false);
        if (this._playerWpState._artifact)
        {
            this._playerWpState.TotalValue();
        }
        yield break;
    }

    protected override void LoadEquip(ES2Data es2data)
    {
        base.LoadEquip(es2data);
        this.CheckFieldLevel(false);
    }

    /// <summary>
    /// Shows one pet per strongest field item, up to _maxPutPetNum, each matching that item's tier;
    /// maxTear hides the first pet until the upgrade animation reveals it.
    /// </summary>
    public void CheckFieldLevel(bool maxTear)
    {
        List<GameObject> list = new List<GameObject>();
        foreach (object obj in this._petForder)
        {
            Transform transform = (Transform)obj;
            // Children tagged ObjPool are skipped so only live pets are compared.
            if (!transform.CompareTag("ObjPool"))
            {
                list.Add(transform.gameObject);
            }
        }
        list.Sort(new UpPetSort());
        List<GameObject> list2 = new List<GameObject>();
        foreach (object obj2 in this._gameManager._tapForder[this._type].transform)
        {
            Transform transform2 = (Transform)obj2;
            if (transform2.CompareTag("Equip"))
            {
                list2.Add(transform2.gameObject);
            }
        }
        list2.Sort(new FieldPetSort());
        int num = list2.Count;
        if (num > this._maxPutPetNum)
        {
            num = this._maxPutPetNum;
        }
        int num2 = 0;
        // Only the overlap of both lists is compared; with 4 pets and 3 items, 3 pairs are
        // checked.
        int num3 = (num >= list.Count) ? list.Count : num;
        int i = 0;
        while (i < num3)
        {
            if (list[i].GetComponent<Pet>()._tearLevel == list2[i].GetComponent<MouseEventEquip>()._tearLevel)
            {
                num2++;
            }
            i++;
        }
        // Nothing changes if every shown slot already has the right pet and no pet is left over;
        // otherwise all pets are pooled and respawned.
        if (num2 == num && list.Count == num)
        {
            return;
        }
        GameObject[] array = new GameObject[num];
        // Ground and sky counters restart so each kind fills its own position array from index 0.
        this._petGroundNum = (this._petSkyNum = 0);
        for (int j = 0; j < list.Count; j++)
        {
            EquipObjectPool.current.PoolObject(list[j].gameObject);
        }
        for (int k = 0; k < num; k++)
        {
            int num4 = list2[k].GetComponent<MouseEventEquip>()._tearLevel;
            // Tier levels are 1-based, so tier 3 uses _pets[2].
            array[k] = EquipObjectPool.current.GetObject(this._pets[num4 - 1]);
            array[k].transform.position = base.transform.position;
            array[k].transform.parent = this._petForder.transform;
            array[k].transform.localScale = this._objScalePet;
            array[k].GetComponent<Pet>()._posNum = k + 1;
            if (array[k].CompareTag("PetGround"))
            {
                array[k].transform.position = this._petGroundPos[this._petGroundNum].position;
                this._petGroundNum++;
            }
            else
            {
                array[k].transform.position = this._petSkyPos[this._petSkyNum].position;
                this._petSkyNum++;
            }
            array[k].SetActive(true);
        }
        if (maxTear)
        {
            array[0].SetActive(false);
        }
    }

    protected override IEnumerator WaitCheckCoroutine(int type, GameObject obj, Vector2 tr, int pocketNum)
    {
        yield return this.waitCheckCoroutineTime;
        this._soundManager._boom.PlaySound();
        GameObject gameObject = EquipObjectPool.current.GetObject(obj);
        gameObject.transform.position = tr;
        gameObject.SetActive(true);
        gameObject.transform.parent = this._gameManager._tapForder[type].transform;
        MouseEventEquip component = gameObject.GetComponent<MouseEventEquip>();
        component._pocketNum = pocketNum;
        // Items landing in another pocket start off to the right and slide to tr; items in the
        // current pocket start at tr and slide left.
        if (component._pocketNum != this._gameManager._curPocket)
        {
            component._oriPos = new Vector2(tr.x + 15f, tr.y);
            component._movePos = tr;
        }
        else
        {
            component._oriPos = tr;
            component._movePos = new Vector2(tr.x - 15f, tr.y);
        }
        if (!component._tearLevel.Equals(1))
        {
            // A tier above the best made so far triggers the new-item popup and hides the newest
            // pet until the change animation.
            if (component._tearLevel > this._maxMakeTearLevel)
            {
                this.CheckPopUp(component._tearLevel, component._power, gameObject, this._objectsName[component._tearLevel - 1].text);
                this.CheckFieldLevel(true);
                this.CheckPet(component._tearLevel);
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
        // Uses _maxMakeTearLevel, which by this point is expected to reflect the new tier.
        Sprite sp = this._petImages[this._maxMakeTearLevel - 1];
        this._popUpManager.EquipPopUp(sp, this._objectsName[level - 1].text, this._type, this._maxMakeTearPower, this, level);
    }

    protected override IEnumerator ChangePlayerEquip(Sprite sp)
    {
        yield return this.changePlayerEquipTime;
        foreach (Transform transform in this._petForder)
        {
            // Reveals the pet hidden by CheckFieldLevel(true) with a burst effect.
            if (!transform.gameObject.activeInHierarchy && !transform.gameObject.CompareTag("ObjPool"))
            {
                transform.gameObject.SetActive(true);
                this._gameManager.StartObjPool(this._gameManager._boomPrefab, transform.transform.position, null, null);
                this._soundManager._boom.PlaySound();
            }
        }
        yield break;
    }

    protected override void FirstLoad()
    {
        base.FirstLoad();
        // First load places a single tier-1 pet in the first ground slot.
        GameObject gameObject = EquipObjectPool.current.GetObject(this._pets[0]);
        gameObject.transform.position = this._petGroundPos[0].position;
        gameObject.transform.parent = this._petForder.transform;
        gameObject.transform.localScale = this._objScalePet;
        gameObject.GetComponent<Pet>()._posNum = 1;
        gameObject.SetActive(true);
    }

    public Transform _petForder;

    public Transform[] _petGroundPos;

    public Transform[] _petSkyPos;

    public GameObject[] _pets;

    public Sprite[] _petImages;

    public int _maxPutPetNum;

    public int _petGroundNum;

    public int _petSkyNum;

    private Vector3 _objScalePet = new Vector3(1f, 1f, 1f);

    private WaitForSeconds waitCheckCoroutineTime = new WaitForSeconds(0.25f);

    private WaitForSeconds changePlayerEquipTime = new WaitForSeconds(0.5f);
}
