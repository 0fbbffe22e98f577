/*
 * Runs one shop offer for a weapon item: it picks a weapon type and tier, prices it in diamonds or
 * coins, and on purchase drops item bags into the tap folders. GoblineItems rolls the tier against
 * _equipStar's star table, while GoblineEquipItemMoney sets a tier and image without touching the
 * price. The buy handlers charge _price and call GetShopItem. _typeNum, _makeTear and _price carry
 * the offer from setup to purchase, and _buy allows one purchase until Init is called with first
 * set.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoblineShop : MonoBehaviour
{
    private GameManager _gameManager;
    private PopUpManager _popUpManager;
    private BigNumber _bigNumber;
    private EquipWeapon[] _equipWeapon = new EquipWeapon[4];
    private WeaponBook[] _weaponBook = new WeaponBook[4];
    private EquipStar _equipStar;
    public GameObject[] _buyCheck;
    public GameObject[] _priceBtn;
    public Text _priceText;
    public Image _itemImage;
    private double _price;
    private int _typeNum;
    private int _makeTear;
    public bool _buy;

    /// <summary>
    /// Both arrays hold four entries filled from the root ParentComponent, so each weapon type
    /// index runs from 0 to 3.
    /// </summary>
    void Awake()
    {
        _gameManager = transform.root.GetComponent<ParentComponent>()._gameManager;
        _popUpManager = transform.root.GetComponent<ParentComponent>()._popUpManager;
        _bigNumber = transform.root.GetComponent<BigNumber>();
        _equipStar = transform.root.GetComponent<ParentComponent>()._equipStar;

        for (int i = 0; i < _equipWeapon.Length; i++)
            _equipWeapon[i] = transform.root.GetComponent<ParentComponent>()._equips[i];

        for (int i = 0; i < _weaponBook.Length; i++)
            _weaponBook[i] = transform.root.GetComponent<ParentComponent>()._weaponBook[i];
    }

    /// <summary>
    /// Passing first clears the purchase lock; GetShopItem calls this with first false, so a
    /// finished purchase stays locked.
    /// </summary>
    public void Init(bool check, bool priceBtn, bool first)
    {
        if (first)
            _buy = false;

        for (int i = 0; i < _buyCheck.Length; i++)
            _buyCheck[i].SetActive(check);

        for (int i = 0; i < _priceBtn.Length; i++)
            _priceBtn[i].SetActive(priceBtn);
    }

    /// <summary>
    /// Ten-level offers use tier 10 and image index 9. Otherwise the tier is one below the weapon's
    /// max, so a max of 12 gives tier 11 and image index 10; the max must be at least 2.
    /// </summary>
    public void GoblineEquipItemMoney(bool TenLv, int typeNum)
    {
        _typeNum = typeNum;
        
        if(TenLv)
        {
            _makeTear = 10;
            _itemImage.sprite = _weaponBook[_typeNum]._image[9].sprite;
        }
        else
        {
            _makeTear = _equipWeapon[_typeNum]._maxMakeTearLevel - 1;
            _itemImage.sprite = _weaponBook[_typeNum]._image[_makeTear - 1].sprite;
        }
    }

    public void GoblineItems(bool diaItem, bool fixedType, int typeNum)
    {
        // The random type from 0 to 3 is always drawn, then replaced when fixedType is set.
        _typeNum = Random.Range(0, 4);
        if (fixedType)
            _typeNum = typeNum;

        int maxTear = _equipWeapon[_typeNum]._maxMakeTearLevel;
        int defaultTear = 1;

        // The tier window spans at most 24 tiers below the max and never starts below the weapon's
        // default tier. A max of 30 gives a floor of 6 and rankNum 24.
        if(maxTear > 24)
            defaultTear = maxTear - 24;

        if (defaultTear < _equipWeapon[_typeNum]._defaultTearLevel)
            defaultTear = _equipWeapon[_typeNum]._defaultTearLevel;

        int rankNum = maxTear - defaultTear;
        int priceNum = 0;

        int randNum;        
        // Diamond offers roll 1 to 1000 and coin offers roll 1 to 1000000, so the table column
        // must use the matching scale.
        if(diaItem)
            randNum = Random.Range(1, 1001);
        else
            randNum = Random.Range(1, 1000001);

        bool found = false;
        int[] randRank = new int[rankNum + 1];
        // Rows of column "Rank" + rankNum are checked in order, and the first value at or above
        // the roll wins. With max 5 and floor 1, a roll that first fits row 2 gives tier 3 and
        // price step 3.
        for (int i = 0; i < randRank.Length; i++)
        {
            randRank[i] = int.Parse(_equipStar._starTable[i]["Rank" + rankNum].ToString());

            if (randNum <= randRank[i])
            {
                _makeTear = maxTear - i;
                priceNum = _makeTear - defaultTear + 1;
                found = true;
                break;
            }
        }

        // When no row reaches the roll, the previous price, tier and image stay on display.
        if (!found)
            return;

        // Diamond price is 10 per step, so step 3 costs 30. Coin price doubles per step: a total
        // coin value of 1000 at step 3 gives round(1000*0.06*8) = 480.
        if(diaItem)
            _price = priceNum * 10;
        else
            _price = System.Math.Round(_gameManager._totalCoin * 0.06 * System.Math.Pow(2, priceNum));
        
        _priceText.text = _bigNumber.ChangeBigNumber(_price);
        _itemImage.sprite = _weaponBook[_typeNum]._image[_makeTear - 1].sprite;
    }

    /// <summary>
    /// _buy blocks a second purchase of the same offer; a shortfall shows caution popup 1 and
    /// leaves the lock open.
    /// </summary>
    public void ClickBuyItemDia()
    {
        if(!_buy)
        {
            if(_gameManager._diamond >= _price)
            {
                _gameManager._diamond -= _price;
                _gameManager._diamondText.text = _bigNumber.ChangeBigNumber(_gameManager._diamond);

                _buy = true;
                GetShopItem(1);
            }
            else
                _popUpManager.GoblineCautionPopUp(1);
        }       
    }

    /// <summary>
    /// Same flow as the diamond purchase but charged in coins, with caution popup 0 on a shortfall.
    /// </summary>
    public void ClickBuyItemCoin()
    {
        if(!_buy)
        {
            if (_gameManager._coin >= _price)
            {
                _gameManager._coin -= _price;
                _gameManager._coinText.text = _bigNumber.ChangeBigNumber(_gameManager._coin);

                _buy = true;
                GetShopItem(1);
            }
            else
                _popUpManager.GoblineCautionPopUp(0);
        }
    }

    /// <summary>
    /// Case 1 drops one bag of the offered tier into the folder of the offered type. The other
    /// cases drop fixed-tier bags into the first three folders. Any other number drops nothing but
    /// still switches the buttons.
    /// </summary>
    public void GetShopItem(int num)
    {
        switch(num)
        {
            case 0:
                for (int i = 0; i < 3; i++)  
                    StartObjPool(_gameManager._tapForder[i].transform, 10);
                break;
            case 1:
                StartObjPool(_gameManager._tapForder[_typeNum].transform, _makeTear);
                break;
            case 2:
                for (int i = 0; i < 3; i++)
                    StartObjPool(_gameManager._tapForder[i].transform, 17);
                break;
            case 3:
                for (int i = 0; i < 3; i++)
                    StartObjPool(_gameManager._tapForder[i].transform, 25);
                break;
            case 4:
                for (int i = 0; i < 3; i++)
                    StartObjPool(_gameManager._tapForder[i].transform, 33);
                break;
        }

        Init(true, false, false);
    }

    /// <summary>
    /// Drops tier-40 bags into the first three folders and, unlike GetShopItem, leaves the shop
    /// buttons unchanged.
    /// </summary>
    public void GetShopSpecialItem()
    {
        for (int i = 0; i < 3; i++)
            StartObjPool(_gameManager._tapForder[i].transform, 40);
    }

    void StartObjPool(Transform parentPos, int lv)
    {
        // A random point inside the hammer X and Y ranges from GameManager.
        Vector2 genPos = new Vector2(Random.Range(_gameManager._makeHammerXpos[0], _gameManager._makeHammerXpos[1]),
            Random.Range(_gameManager._makeHammerYpos[0], _gameManager._makeHammerYpos[1]));

        var goblineBag = EquipObjectPool.current.GetObject(_gameManager._goblineBagPrefab);
        // The tier is set before activation, so anything running when the bag is enabled already
        // sees it.
        goblineBag.GetComponent<MouseEventGobline>()._tearLevel = lv;
        goblineBag.transform.position = genPos;
        goblineBag.transform.parent = parentPos;
        goblineBag.SetActive(true);
    }
}
