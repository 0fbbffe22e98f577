using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens every popup: each is activated and gets the "Open" trigger; its clips close it.
/// Message popups show message num of their texts and hide the others.
/// </summary>
public class PopUpManager : MonoBehaviour
{
    private BigNumber _bigNumber;

    public AniEvent _equipAniEvent;
    public Image _equipImage;
    public Text _equipNameText;
    public Text _equipPowerText;

    public Animator _bookPopUp;
    public Image _bookImage;
    public Text _bookNameText;
    public Text _bookNumText;

    public Animator _artifactPopUp;
    public Image _artifactImage;
    public Text _artifactNameText;

    public Animator _cautionPopUpAni;
    public GameObject[] _cautionText;
    public Animator _failPopUp;
    public GameObject[] _failText;
    public Animator _loadPopUp;
    public GameObject[] _loadText;
    public Animator _goblineCautionPopUp;
    public GameObject[] _goblineCautionText;
    public Animator _buffMailPopUp;
    public GameObject[] _buffMailText;

    public Animator[] _buffPopUp;
    public Text[] _buffTimerText;
    public Animator _rewardAlramPopUp;
    public Animator _goblineShopPopUp;
    public GoblineShop[] _goblineShop;
    public GameObject _loadingPopUp;

    private void Awake()
    {
        _bigNumber = transform.root.GetComponent<BigNumber>();
    }

    /// <summary>
    /// New best tier. The popup's clip calls EquipEventMiddle, which hands the piece to equip; a
    /// second call before that (EquipPet calls twice) replaces the first.
    /// </summary>
    public void EquipPopUp(Sprite sp, string name, int type, double power, EquipWeapon equip, int level)
    {
        _equipImage.sprite = sp;
        _equipNameText.text = name;
        _equipPowerText.text = _bigNumber.ChangeBigNumber(power);
        _equipAniEvent.EquipEventStart(equip, level, sp);
        Open(_equipAniEvent._animator);
    }

    public void BookPopUp(Sprite sp, string name, int num)
    {
        _bookImage.sprite = sp;
        _bookNameText.text = name;
        _bookNumText.text = num.ToString();
        Open(_bookPopUp);
    }

    public void ArtifactPopUp(Sprite sp, string name)
    {
        _artifactImage.sprite = sp;
        _artifactNameText.text = name;
        Open(_artifactPopUp);
    }

    public void CautionPopUp(int num)
    {
        ShowText(_cautionPopUpAni, _cautionText, num);
    }

    public void FailPopUp(int num)
    {
        ShowText(_failPopUp, _failText, num);
    }

    public void LoadPopUp(int num)
    {
        ShowText(_loadPopUp, _loadText, num);
    }

    public void GoblineCautionPopUp(int num)
    {
        ShowText(_goblineCautionPopUp, _goblineCautionText, num);
    }

    /// <summary>
    /// Message 0 for the shop buff, 1 for the 2x buff.
    /// </summary>
    public void BuffMailClick(bool shopBuff)
    {
        ShowText(_buffMailPopUp, _buffMailText, shopBuff ? 0 : 1);
    }

    public void BuffPopUp(int typeNum)
    {
        Open(_buffPopUp[typeNum]);
    }

    public void GetRewardAlramPopUp()
    {
        Open(_rewardAlramPopUp);
    }

    /// <summary>
    /// The goblin's offers: slot 0 sells for diamonds, the others for coins, each a random type.
    /// Opened first so the slots are awake before their offers are set.
    /// </summary>
    public void GoblineShopPopUp()
    {
        Open(_goblineShopPopUp);
        for (int i = 0; i < _goblineShop.Length; i++)
        {
            _goblineShop[i].Init(false, true, true);
            _goblineShop[i].GoblineItems(i == 0, false, 0);
        }
    }

    void ShowText(Animator popUp, GameObject[] texts, int num)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].SetActive(i == num);
        }
        Open(popUp);
    }

    void Open(Animator popUp)
    {
        popUp.gameObject.SetActive(true);
        popUp.SetTrigger("Open");
    }
}
