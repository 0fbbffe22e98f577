using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The offline reward: one kill's coins per regen delay of the time away, offered in the offline
/// popup on load and on resume.
/// </summary>
public class WarriorUpgrade_OffAddCoin : MonoBehaviour
{
    private GameManager _gameManager;
    private Generator _generator;
    private BigNumber _bigNumber;
    private double _offCoin;
    public Animator _offLinePopUp;
    public Text _offCoinText;

    private void Awake()
    {
        _gameManager = transform.root.GetComponent<ParentComponent>()._gameManager;
        _generator = transform.root.GetComponent<ParentComponent>()._generator;
        _bigNumber = transform.root.GetComponent<BigNumber>();
    }

    private void OnEnable()
    {
        SaveLoadData.TimeLoadEvent += OffLineCoin;
        SaveLoadData.PauseOnLoadEvent += OffLineCoin;
    }

    void OffLineCoin(ES2Data es2data, float time)
    {
        _offCoin = Math.Round(time / _generator._regenDelayTime * _gameManager._totalCoin);
        if (_offCoin > 0)
        {
            _offCoinText.text = _bigNumber.ChangeBigNumber(_offCoin);
            _offLinePopUp.gameObject.SetActive(true);
            _offLinePopUp.SetTrigger("Open");
        }
    }

    /// <summary>
    /// Pays the offer once, doubled after a watched video (AdManager).
    /// </summary>
    public void ClickGet(bool doubled)
    {
        _gameManager._coin += doubled ? _offCoin * 2 : _offCoin;
        _offCoin = 0;
        _gameManager._coinText.text = _bigNumber.ChangeBigNumber(_gameManager._coin);
        _offLinePopUp.SetTrigger("Close");
    }
}
