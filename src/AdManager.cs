using System;
using UnityEngine;

/// <summary>
/// Rewards that wait for a rewarded video: the treasure (0) and the doubled offline coins (1).
/// MintigralManager, on the same object, calls Reward when the video was watched to the end.
/// </summary>
public class AdManager : MonoBehaviour
{
    private GameManager _gameManager;
    private BigNumber _bigNumber;
    private MintigralManager _mintigralManager;
    private int _rewardNum;
    public WarriorUpgrade_OffAddCoin _addCoin;
    public double _treasureRate;

    private void Awake()
    {
        _gameManager = transform.root.GetComponent<ParentComponent>()._gameManager;
        _bigNumber = transform.root.GetComponent<BigNumber>();
        _mintigralManager = GetComponent<MintigralManager>();
    }

    public void TreasureClickYes(bool ad)
    {
        _rewardNum = 0;
        if (ad)
            _mintigralManager.ShowRewardedAd();
        else
            Reward();
    }

    public void OffLineClickYes()
    {
        _rewardNum = 1;
        _mintigralManager.ShowRewardedAd();
    }

    /// <summary>
    /// The treasure pays _treasureRate kills' coins.
    /// </summary>
    public void Reward()
    {
        if (_rewardNum.Equals(0))
        {
            _gameManager._coin += Math.Round(_gameManager._totalCoin * _treasureRate);
            _gameManager._coinText.text = _bigNumber.ChangeBigNumber(_gameManager._coin);
        }
        else
            _addCoin.ClickGet(true);
    }
}
