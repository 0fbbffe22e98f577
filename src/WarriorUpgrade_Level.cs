using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The warrior's level, bought with coins at a price that rises with it; each level adds _hpUp to
/// the warrior's HP, and higher levels open more artifacts (ArtifactManager).
/// </summary>
public class WarriorUpgrade_Level : MonoBehaviour
{
    private string _saveFileName = "Save.txt?tag=";
    private GameManager _gameManager;
    private PlayerState _playerState;
    private PopUpManager _popUpManager;
    private BigNumber _bigNumber;
    public Text _levelText;
    public Text _priceText;
    public ArtifactManager _artifactManager;
    public double _initPrice;
    public double _priceRate;
    public double _hpUp;
    public int _curLevel;

    private void Awake()
    {
        _gameManager = transform.root.GetComponent<ParentComponent>()._gameManager;
        _playerState = transform.root.GetComponent<ParentComponent>()._playerState;
        _popUpManager = transform.root.GetComponent<ParentComponent>()._popUpManager;
        _bigNumber = transform.root.GetComponent<BigNumber>();
    }

    private void OnEnable()
    {
        SaveLoadData.LoadEventUpgrade += Load;
        NaNooManager.NanooSaveEvent += NanooSave;
        NaNooManager.NanooLoadEvent += NanooLoad;
    }

    /// <summary>
    /// _initPrice grows by _priceRate per level, e.g. 100 and 1.1 give 121 at level 2.
    /// </summary>
    double Price()
    {
        return Math.Round(_initPrice * Math.Pow(_priceRate, _curLevel));
    }

    /// <summary>
    /// The level-up button; too few coins shows the goblin's "not enough coins" caution.
    /// </summary>
    public void ClickUpgrade()
    {
        double price = Price();
        if (_gameManager._coin >= price)
        {
            _gameManager._coin -= price;
            _gameManager._coinText.text = _bigNumber.ChangeBigNumber(_gameManager._coin);
            _curLevel++;
            _playerState._hp += _hpUp;
            ES2.Save(_curLevel, _saveFileName + "WLv");
            ShowLevel();
            _artifactManager.MaxLevelCheck(null);
        }
        else
            _popUpManager.GoblineCautionPopUp(0);
    }

    void ShowLevel()
    {
        _levelText.text = _curLevel.ToString();
        _priceText.text = _bigNumber.ChangeBigNumber(Price());
    }

    /// <summary>
    /// The scene's _hp is the level-0 HP.
    /// </summary>
    void Load(ES2Data es2data)
    {
        if (es2data.TagExists("WLv"))
            _curLevel = es2data.Load<int>("WLv");

        _playerState._hp += _curLevel * _hpUp;
        ShowLevel();
    }

    void NanooSave(ES2Data es2data, Dictionary<string, string> dic)
    {
        if (es2data.TagExists("WLv"))
            dic.Add("WLv", _curLevel.ToString());
    }

    /// <summary>
    /// Cloud values go to the save file only; they take effect on the next Load.
    /// </summary>
    void NanooLoad(Dictionary<string, string> dic)
    {
        if (dic.ContainsKey("WLv"))
            ES2.Save(int.Parse(dic["WLv"]), _saveFileName + "WLv");
    }
}
