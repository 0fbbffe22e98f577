using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spends diamonds on a random artifact upgrade; the pool widens with warrior level.
/// </summary>
public class ArtifactManager : MonoBehaviour
{
    private BigNumber _bigNumber;
    private GameManager _gameManager;
    private PopUpManager _popUpManager;
    public WarriorUpgrade_Level _warriorUpgrade_Level;
    public Artifact_03[] _artifacts;
    /// <summary>
    /// Fixed diamond cost per roll, e.g. 20 diamonds pays for one roll and leaves 5.
    /// </summary>
    private double _initPrice = 15d;
    private string _savefileName = "Save.txt?tag=";
    public Image _buyBtnImage;
    public Text _priceText;
    public Button _priceBtn;

    private void Awake()
    {
        _bigNumber = transform.parent.GetComponent<BigNumber>();
        _gameManager = transform.parent.GetComponent<ParentComponent>()._gameManager;
        _popUpManager = transform.parent.GetComponent<ParentComponent>()._popUpManager;
    }

    protected virtual void OnEnable()
    {
        CheckPriceColor.CheckPriceColorEvent += CheckColor;
        SaveLoadData.LoadEventManager += MaxLevelCheck;
    }

    protected virtual void OnDisable()
    {
        CheckPriceColor.CheckPriceColorEvent -= CheckColor;
        SaveLoadData.LoadEventManager -= MaxLevelCheck;
    }

    /// <summary>
    /// Deducts and saves diamonds, then rolls.
    /// </summary>
    public void CheckPrice()
    {
        if (_gameManager._diamond >= _initPrice)
        {
            _gameManager._diamond -= _initPrice;
            _gameManager._diamondText.text = _bigNumber.ChangeBigNumber(_gameManager._diamond);
            ES2.Save(_gameManager._diamond, _savefileName + "Dia");
            Check();
        }
        else _popUpManager.CautionPopUp(1);
    }

    /// <summary>
    /// Below level 25 indexes 0 to 2 are excluded, below 75 only index 0; from 75 every artifact
    /// can be rolled. Random.Range int upper bound is exclusive.
    /// </summary>
    public void Check()
    {
        if (_warriorUpgrade_Level._curLevel < 25)
        {
            Upgrade(Random.Range(3, _artifacts.Length));
            return;
        }
        else if(_warriorUpgrade_Level._curLevel < 75)
        {
            Upgrade(Random.Range(1, _artifacts.Length));
            return;
        }
        else if(_warriorUpgrade_Level._curLevel >= 75)
        {
            Upgrade(Random.Range(0, _artifacts.Length));
            return;
        }
    }

    /// <summary>
    /// Rerolls when the picked artifact is maxed, while the buy button is enabled: MaxLevelCheck
    /// shuts it once every artifact in the allowed range is maxed, and then nothing is rolled.
    /// </summary>
    private void Upgrade(int num)
    {
        if (_artifacts[num]._curLevel < _artifacts[num]._maxLevel) ArtifactActive(num);
        else if (_priceBtn.enabled) Check();
    }

    private void ArtifactActive(int num)
    {
        _popUpManager.ArtifactPopUp(_artifacts[num]._image.sprite, _artifacts[num]._name.text);
        _artifacts[num].UpgradePublic();
        MaxLevelCheck(null);
    }

    private void CheckColor(Color buyColor, Color notBuyColor)
    {
        if (_buyBtnImage != null)
        {
            if (_gameManager._diamond >= _initPrice) _buyBtnImage.color = buyColor;
            else _buyBtnImage.color = notBuyColor;
        }
    }

    /// <summary>
    /// Counts maxed artifacts in the range Check rolls at the warrior's level; when all are maxed
    /// the buy button is shown as Max and disabled, else it shows the price. The es2data argument
    /// is unused.
    /// </summary>
    public void MaxLevelCheck(ES2Data es2data)
    {
        int first = _warriorUpgrade_Level._curLevel < 25 ? 3 : _warriorUpgrade_Level._curLevel < 75 ? 1 : 0;
        int num = 0;
        for (int a = first; a < _artifacts.Length; a++)
        {
            if (_artifacts[a]._curLevel >= _artifacts[a]._maxLevel) num += 1;
        }
        if (num.Equals(_artifacts.Length - first))
        {
            _priceText.text = "Max";
            _priceBtn.enabled = false;
        }
        else
        {
            _priceText.text = _bigNumber.ChangeBigNumber(_initPrice);
            _priceBtn.enabled = true;
        }
    }
}
