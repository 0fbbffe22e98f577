/*
 * Shows one mailbox entry and claims it. Init turns a count, a remaining time in seconds and a
 * message into labels according to _kindNum. ClickGetBtn starts the shared mail event and then
 * either opens a buff popup or claims the item through NaNooManager. Each enabled entry hides its
 * button between the start and end events.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
  
public class Mail : MonoBehaviour
{
    public BigNumber _bigNumber;
    public PopUpManager _popUpManager;
    private NaNooManager _naNooManager;
    public Text _title;
    public Text _countText;
    public Text _msgText;
    public Text _limitTimeText;
    public int _kindNum;
    // 0 = opendia, 1 = coin, 2 = buff, 3 = artifactTry, 4 = specialBox
    public GameObject _buffIcon;
    public bool _2xBuff;
    private string _uid;
    public GameObject _btn;

    private void OnEnable()
    {
        NaNooManager.NanooMailEventStart += MailEventStart;
        NaNooManager.NanooMailEventEnd += MailEventEnd;
    }

    private void OnDisable()
    {
        NaNooManager.NanooMailEventStart -= MailEventStart;
        NaNooManager.NanooMailEventEnd -= MailEventEnd;
    }

    public void Init(NaNooManager naNooManager, string uid, double count, double limitTime, string msg)
    {
        _naNooManager = naNooManager;
        _uid = uid;
        string dayText = null;
        string hourText = null;

        // Only days and hours are shown: 90000 seconds gives "1d 1h", and anything under an hour
        // leaves the label empty.
        TimeSpan ts = TimeSpan.FromSeconds(limitTime);

        if (ts.Days != 0)
            dayText = ts.Days + "d ";

        if (ts.Hours != 0)
            hourText = ts.Hours + "h";

        _limitTimeText.text = dayText + hourText;

        switch(_kindNum)
        {
            case 0:
                _countText.text = _title.text;
                break;
            case 1:
                _countText.text = _bigNumber.ChangeBigNumber(count) + " " + _title.text;
                break;
            case 2:
                _countText.text = _title.text + " (" + count + "m)";
                break;
            case 4:
                _countText.text = _title.text + " (" + count + "m)";
                break;
            // Kind 3 and any other unlisted kind show a level suffix.
            default:
                _countText.text = _title.text + " (" + count + "Lv)";
                break;
        }

        // The string "null", not a null reference, hides the message text.
        if (msg != "null")
            _msgText.text = msg;
        else
            _msgText.gameObject.SetActive(false);
    }

    public void ClickGetBtn()
    {
        // Fires before either branch, so every entry's button is hidden whichever path follows.
        _naNooManager.MailEventStart();

        if (_kindNum.Equals(2) && _buffIcon.activeInHierarchy)
        {
            // A buff mail claimed while the buff icon is active opens the buff popup, passing
            // false when the doubled buff is set and true otherwise.
            if (_2xBuff)
                _popUpManager.BuffMailClick(false);
            else
                _popUpManager.BuffMailClick(true);
        }
        else
            _naNooManager.PostboxItemUse(_uid, this.gameObject);    
    }

    void MailEventStart()
    {
        _btn.SetActive(false);
    }

    void MailEventEnd()
    {
        _btn.SetActive(true);
    }
}
