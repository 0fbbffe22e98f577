using System.Collections.Generic;
using UnityEngine;
using PlayNANOO;
using SimpleJSON;

/// <summary>
/// Turns the save into one JSON object of strings and back (cloud copy and local backup), and
/// claims postbox items on the server.
/// </summary>
public class NaNooManager : MonoBehaviour
{
    public delegate void NanooSaveEventHandler(ES2Data es2data, Dictionary<string, string> dic);
    public static event NanooSaveEventHandler NanooSaveEvent;
    public delegate void NanooLoadEventHandler(Dictionary<string, string> dic);
    public static event NanooLoadEventHandler NanooLoadEvent;
    public delegate void NanooMailEventHandler();
    public static event NanooMailEventHandler NanooMailEventStart;
    public static event NanooMailEventHandler NanooMailEventEnd;

    private string _saveFileName = "Save.txt?tag=";
    private GameManager _gameManager;
    private PopUpManager _popUpManager;
    private BigNumber _bigNumber;
    public ShopBuff _shopBuff;
    public ArtifactManager _artifactManager;
    public GoblineShop _goblineShop;
    public RectOffset _rectOffset;
    private GameObject _mail;
    private PlayNANOO.Plugin _playNANOO;
    private PlayNANOO.EventHandler _playNANOOHandler;

    private void Awake()
    {
        _gameManager = transform.root.GetComponent<ParentComponent>()._gameManager;
        _popUpManager = transform.root.GetComponent<ParentComponent>()._popUpManager;
        _bigNumber = transform.root.GetComponent<BigNumber>();
        _playNANOO = GameObject.Find("PlayNANOO").GetComponent<PlayNANOO.Plugin>();
        _playNANOOHandler = GameObject.Find("PlayNANOO").GetComponent<PlayNANOO.EventHandler>();
    }

    /// <summary>
    /// Each subscriber adds its keys to a fresh dictionary, from the save file as it is now.
    /// </summary>
    public string JsonSave()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        NanooSaveEvent(ES2.LoadAll("Save.txt"), dic);
        JSONObject json = new JSONObject();
        foreach (KeyValuePair<string, string> item in dic)
        {
            json.Add(item.Key, item.Value);
        }
        return json.ToString();
    }

    /// <summary>
    /// Values only reach the save file and take effect on the next load. LC0..LC3 are always
    /// passed, since EquipWeapon reads them unchecked.
    /// </summary>
    public void JsonLoad(string json)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        foreach (KeyValuePair<string, JSONNode> item in JSON.Parse(json).AsObject)
        {
            dic.Add(item.Key, item.Value.Value);
        }
        for (int i = 0; i < 4; i++)
        {
            if (!dic.ContainsKey("LC" + i))
                dic.Add("LC" + i, "0");
        }
        NanooLoadEvent(dic);
    }

    public void MailEventStart()
    {
        NanooMailEventStart();
    }

    public void PostboxItemUse(string uid, GameObject mail)
    {
        _mail = mail;
        _playNANOOHandler.OnPostboxDelegate = OnPostboxItemUse;
        _playNANOO.PostboxItemUse(uid);
    }

    /// <summary>
    /// Grants the item by the mail's kind: 0 diamonds, 1 coins, 2 buff minutes, 3 artifact rolls,
    /// 4 the special box.
    /// </summary>
    private void OnPostboxItemUse(Dictionary<string, object> dic)
    {
        if (NanooMailEventEnd != null)
            NanooMailEventEnd();
        if (!dic["status"].Equals(ResultType.SUCCESS))
        {
            _popUpManager.FailPopUp(1);
            return;
        }
        float count = JSON.Parse((string)dic["value"])["item_count"].AsFloat;
        switch (_mail.GetComponent<Mail>()._kindNum)
        {
            case 0:
                _gameManager._diamond += count;
                _gameManager._diamondText.text = _bigNumber.ChangeBigNumber(_gameManager._diamond);
                ES2.Save(_gameManager._diamond, _saveFileName + "Dia");
                break;
            case 1:
                _gameManager._coin += count;
                _gameManager._coinText.text = _bigNumber.ChangeBigNumber(_gameManager._coin);
                break;
            case 2:
                _shopBuff.MailUpgrade(count);
                break;
            case 3:
                for (int i = 0; i < count; i++)
                    _artifactManager.Check();
                break;
            case 4:
                _goblineShop.GetShopSpecialItem();
                break;
        }
        _rectOffset.MailCount(_mail.transform.parent.childCount - 1);
        Destroy(_mail);
    }
}
