/*
 * Base class for shop entries paid with diamonds. Awake fetches shared managers from the root
 * object, OnEnable hooks the price-colour and coin refresh events, CheckCoin works out the coin
 * reward for the current chapter, and CheckPrice takes the diamonds, saves the balance, calls the
 * overridable Upgrade and refreshes button colours. The base Upgrade pays out the reward last
 * computed by CheckCoin.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    protected BigNumber _bigNumber;
    protected GameManager _gameManager;
    protected SoundManager _soundManager;
    protected PopUpManager _popUpManager;
    Generator _generator;
    StageManager _stageManager;
    protected CheckPriceColor _checkPriceColor;
    string _saveFileName = "Save.txt?tag=";
    public Text _monCoinText;
    private double _monCoin;
    public int _calculNum;
    public int _itemMove;
    public double _price;
    public Image _buyBtnImage;

    protected virtual void Awake()
    {
        _bigNumber = transform.root.GetComponent<BigNumber>();
        _gameManager = transform.root.GetComponent<ParentComponent>()._gameManager;
        _soundManager = transform.root.GetComponent<ParentComponent>()._soundManager;
        _popUpManager = transform.root.GetComponent<ParentComponent>()._popUpManager;
        _generator = transform.root.GetComponent<ParentComponent>()._generator;
        _stageManager = transform.root.GetComponent<ParentComponent>()._stageManager;
        _checkPriceColor = transform.root.GetComponent<CheckPriceColor>();
    }

    protected virtual void OnEnable()
    {
        CheckPriceColor.CheckPriceColorEvent += CheckColor;
        OnEnableCoin.CheckCoinEvent += CheckCoin;
    }

    protected virtual void OnDisable()
    {
        CheckPriceColor.CheckPriceColorEvent -= CheckColor;
        OnEnableCoin.CheckCoinEvent -= CheckCoin;
    }

    public void CheckCoin()
    {
        int prevChapter = 0;
        int chapterNum = _stageManager._chapNum;
        double coinBonus;

        // Sums 1 through chapterNum - 1: chapter 4 gives 1 + 2 + 3 = 6.
        for (int i = 1; i < chapterNum; i++)
        {
            prevChapter += i;
        }
        // chapterNum must be at least 1, since it indexes _chapterMaxStage[chapterNum - 1];
        // chapter 1 leaves prevChapter at 0, so stageLevel is that chapter's max stage.
        int stageLevel = 100 * prevChapter + chapterNum * _generator._chapterMaxStage[chapterNum - 1];
        coinBonus = System.Math.Pow(1.048, stageLevel - 1);
        _monCoin = System.Math.Round(30 * coinBonus * chapterNum);
        // Rates are percentages: a base of 30 with rates 10 and 5 gives 30 * 1.15 = 34.5, which
        // Math.Round rounds to even, 34.
        _monCoin = System.Math.Round(_monCoin * (1 + 0.01 * (_gameManager._getCoinRate[0] + _gameManager._getCoinRate[1])));
        _monCoin *= _calculNum;
        _monCoinText.text = _bigNumber.ChangeBigNumber(_monCoin);
    }

    public virtual void CheckPrice()
    {
        if (_gameManager._diamond >= _price)
        {
            _soundManager._upgrade.PlaySound();
            _gameManager._diamond -= _price;
            _gameManager._diamondText.text = _bigNumber.ChangeBigNumber(_gameManager._diamond);
            ES2.Save(_gameManager._diamond, _saveFileName + "Dia");
            // The new balance is already stored before Upgrade runs.
            Upgrade();
            _checkPriceColor.CheckColor(_checkPriceColor._buyColor, _checkPriceColor._notBuyColor);
        }
        else
        {
            _popUpManager.CautionPopUp(1);
        }
    }

    protected virtual void CheckColor(Color buyColor, Color notBuyColor)
    {
        if (_buyBtnImage != null)
        {
            if (_gameManager._diamond >= _price)
            {
                _buyBtnImage.color = buyColor;
            }
            else
            {
                _buyBtnImage.color = notBuyColor;
            }
        }
    }

    public virtual void Upgrade()
    {
        // Pays whatever _monCoin holds, so CheckCoin must have run since the last chapter or rate
        // change for the payout to match.
        _gameManager._coin += _monCoin;
        _gameManager.StartItemMoveAniCoroutine(_itemMove,
            _gameManager._boxCoinPrefab[_gameManager._PrefabNum],
            _gameManager._boxCoinPrefab[_gameManager._PrefabNum].transform.position,
            "Move",
            "LastMove");

    }
}
