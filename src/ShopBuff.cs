/*
 * A shop entry for a timed boost bought with diamonds. Buying either starts the boost timer or,
 * when bought through the discount offer, adds one more boost length to the time left; either way
 * the buy button gives way to a lock. StartPopUp and Init move the entry between its buy, lock and
 * discount states and open or close the matching pop-up.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopBuff : ShopItem
{
    public ShopBuff _shopBuff;
    public Ad_MakeDouble _ad_MakeDouble;
    public Ad_MakeDouble _shop_MakeDouble;
    public GameObject _adBuffIcon;
    public BuffOnOff _shopBuffIcon;
    [HideInInspector]
    public Button _buy;
    private Button _dis;
    public int _typeNum;
    public bool _disCount;
    public bool _popUpOpen;
    public GameObject _buyBtn;
    public GameObject _lockBtn;
    public GameObject _disCountBtn;

    protected override void Awake()
    {
        base.Awake();
        _buy = _buyBtn.GetComponent<Button>();
        _dis = _disCountBtn.GetComponent<Button>();
    }

    /// <summary>
    /// Overrides without calling the base, so only CheckColor is subscribed here, not CheckCoin.
    /// </summary>
    protected override void OnEnable()
    {
        CheckPriceColor.CheckPriceColorEvent += CheckColor;
    }

    public override void Upgrade()
    {
        if (_disCount)
        {
            _shopBuff.Init(); // 할인 아이콘 초기화 
            // Extends the running boost instead of restarting it, by adding one more delay length
            // to the time left.
            _shopBuffIcon._remainTime = _shopBuffIcon._delayTime + _shopBuffIcon._remainTime;
        }
        else
        {
            _shop_MakeDouble.StartTimerCountCoroutine(_shopBuffIcon._delayTime);
        }
        _buyBtn.SetActive(false);
        _lockBtn.SetActive(true);
    }

    public void StartPopUp() // 구매한 부스트가 실행중일때 할인 팝업 실행
    {
        _lockBtn.SetActive(false);
        _disCountBtn.SetActive(true); // 할인 버튼 활성화 
        _dis.enabled = true;
        _popUpManager.BuffPopUp(_typeNum);
        _popUpOpen = true;
    }

    public void Init()
    {
        _disCountBtn.SetActive(false); // 할인 버튼 비활성화 
        _lockBtn.SetActive(false);
        _buyBtn.SetActive(true);
        _buy.enabled = true;
        _popUpOpen = false;
        if (_popUpManager._buffPopUp[_typeNum].gameObject.activeInHierarchy)
        {
            _popUpManager._buffPopUp[_typeNum].gameObject.SetActive(false);
        }
    }

    public void MailUpgrade(double doubleTime)
    {
        // Mail gives minutes; they become seconds, so 1.5 gives 90.
        float time = (float)doubleTime * 60;
        // A visible icon means the boost is already running, so the time is added to it instead of
        // starting a new timer.
        if (_shopBuffIcon.gameObject.activeInHierarchy)
        {
            _shopBuffIcon._remainTime = time + _shopBuffIcon._remainTime;
        }
        else
        {
            _shop_MakeDouble.StartTimerCountCoroutine( time );
        }
        _buyBtn.SetActive(false);
        _lockBtn.SetActive(true);
    }
}
