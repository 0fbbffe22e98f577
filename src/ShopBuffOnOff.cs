/*
 * Counts a boost down once per second, showing mm:ss on its own text, on the shop entry and on the
 * discount pop-up when those are visible. Near the end it opens the discount offer once, and when
 * time runs out it calls AutoStart and resets the shop entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ShopBuffOnOff : BuffOnOff
{
    public PopUpManager _popUpManager;
    public ShopBuff _shopBuff;
    GameObject _buffDiscountPopUp; // 할인 팝업 
    public Text _shopText;
    public int _typeNum;
    public float _disCountBuffTime = 180; // 할인 팝업 띄울 시간 (초단위)
    WaitForSeconds delaytime = new WaitForSeconds(1f);

    private void Awake()
    {
        _buffDiscountPopUp = _popUpManager._buffPopUp[_typeNum].gameObject;
    }

    protected override IEnumerator AutoTimerCountCoroutine()
    {
        _remainTime = Mathf.Round(_remainTime);
        while (true)
        {
            float minute = Mathf.Floor(_remainTime/60);
            float second = _remainTime % 60;
            _timerCountText.text = string.Format("{0:D2}:{1:D2}", (int)minute, (int)second);
            if (_buffDiscountPopUp.activeInHierarchy)
            {
                _popUpManager._buffTimerText[_typeNum].text = _timerCountText.text;
            }
            if (_shopText.gameObject.activeInHierarchy)
            {
                _shopText.text = _timerCountText.text;
            }
            _remainTime--;
            yield return delaytime;
            // With the default 180: after showing 03:00 the time drops to 179, which opens the
            // offer; the loop ends after showing 00:00, once the time reaches -1.
            if (_remainTime < _disCountBuffTime) // 부스트 남은 시간이 3분 남았을때 할인 팝업 실행 
            {
                if (!_shopBuff._popUpOpen)
                {
                    _shopBuff.StartPopUp();
                }
                if (_remainTime < 0)
                {
                    break;
                }
            }
        }
        AutoStart();
        _shopBuff.Init();
    }
}
