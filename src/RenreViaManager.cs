using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using PlayNANOO;
using SimpleJSON;

/// <summary>
/// The server menus: postbox, cloud save and load, coupons, ranking and forum notice, and the help,
/// forum and fan pages.
/// </summary>
public class RenreViaManager : MonoBehaviour
{
    public delegate void RenreviaSaveEventHandler(ES2Data es2data, Dictionary<string, string> dic);
    public static event RenreviaSaveEventHandler RenreviaSaveEvent;
    public delegate void RenreviaLoadEventHandler(Dictionary<string, string> dic);
    public static event RenreviaLoadEventHandler RenreviaLoadEvent;

    private string _saveFileName = "Save.txt?tag=";
    // Server item codes by mail kind (Mail._kindNum).
    private string[] _itemCode = { "opendia", "coin", "buff", "artifactTry", "specialBox" };
    public bool _test;
    public NaNooManager _naNooManager;
    public SaveLoadData _saveLoadData;
    public ObraNix.Plugin _obraNix;
    public GameObject[] _mailPrefab;
    public Transform _mailContent;
    public Animator _postboxPopUp;
    public Text _couponText;
    public Animator _rankingPopUp;
    public Text[] _rankingText;
    public Animator _forumPopUp;
    public Text _forumTitle;
    public Text _forumText;
    public string _helpUrl;
    public string _forumUrl;
    public int _versionCode;
    private bool _postboxOpen;
    private Generator _generator;
    private PopUpManager _popUpManager;
    private PlayNANOO.Plugin _playNANOO;
    private PlayNANOO.EventHandler _playNANOOHandler;

    private void Awake()
    {
        _generator = transform.root.GetComponent<ParentComponent>()._generator;
        _popUpManager = transform.root.GetComponent<ParentComponent>()._popUpManager;
        _playNANOO = GameObject.Find("PlayNANOO").GetComponent<PlayNANOO.Plugin>();
        _playNANOOHandler = GameObject.Find("PlayNANOO").GetComponent<PlayNANOO.EventHandler>();
    }

    /// <summary>
    /// Reads the server's game info (ObraNix) once the scene starts; a save without a UUID (a Play
    /// scene started without the title, or a save restored from the backup) gets a new one.
    /// </summary>
    private void Start()
    {
        ES2Data save = ES2.LoadAll("Save.txt");
        if (!save.TagExists("UUID"))
            ES2.Save(Guid.NewGuid().ToString(), _saveFileName + "UUID");
        _obraNix.GameUUID = ES2.Load<string>(_saveFileName + "UUID");
        if (save.TagExists("NickName"))
            _obraNix.GameNickname = save.Load<string>("NickName");
        _obraNix.VersionCode = _versionCode;
        _obraNix.Init();
    }

    public void PostboxItem(bool open)
    {
        _postboxOpen = open;
        _playNANOOHandler.OnPostboxDelegate = OnPostboxItem;
        _playNANOO.PostboxItem();
    }

    private void OnPostboxItem(Dictionary<string, object> dic)
    {
        for (int i = _mailContent.childCount - 1; i >= 0; i--)
        {
            Destroy(_mailContent.GetChild(i).gameObject);
        }
        JSONArray list = JSON.Parse((string)dic["value"]).AsArray;
        for (int i = 0; i < list.Count; i++)
        {
            GameObject mail = Instantiate(_mailPrefab[Array.IndexOf(_itemCode, list[i]["item_code"].Value)]);
            mail.transform.SetParent(_mailContent);
            mail.SetActive(true);
            // An absent message is passed as the literal "null", which Mail hides.
            mail.GetComponent<Mail>().Init(_naNooManager, list[i]["uid"].Value, list[i]["item_count"].AsFloat,
                list[i]["expire_sec"].AsFloat, list[i]["message"] == null ? "null" : list[i]["message"].Value);
        }
        _naNooManager._rectOffset.MailCount(list.Count);
        if (_postboxOpen)
            OpenPopUp(_postboxPopUp);
    }

    public void StorageSave()
    {
        Upload(Social.localUser.id);
    }

    public void StorageSaveCheck()
    {
        Upload(ES2.Load<string>(_saveFileName + "UUID"));
    }

    /// <summary>
    /// Saves first, so the upload holds the current state.
    /// </summary>
    private void Upload(string key)
    {
        _saveLoadData.EndTimeSave();
        _playNANOOHandler.OnStorageDelegate = OnStorageSave;
        _playNANOO.StorageSave(key, _naNooManager.JsonSave());
    }

    private void OnStorageSave(Dictionary<string, object> dic)
    {
        if (dic["status"].Equals(ResultType.SUCCESS))
            _popUpManager.LoadPopUp(1);
        else
            _popUpManager.FailPopUp(1);
    }

    public void StorageLoad()
    {
        _playNANOOHandler.OnStorageDelegate = OnStorageLoad;
        Social.localUser.Authenticate((bool success) =>
        {
            if (success) _playNANOO.StorageLoad(Social.localUser.id);
            else if (_test) _playNANOO.StorageLoad(ES2.Load<string>(_saveFileName + "UUID"));
            else _popUpManager.FailPopUp(5);
        });
    }

    /// <summary>
    /// The downloaded values only reach the save file, so the scene is reloaded two seconds later.
    /// </summary>
    private void OnStorageLoad(Dictionary<string, object> dic)
    {
        if (dic["status"].Equals(ResultType.SUCCESS))
        {
            _naNooManager.JsonLoad((string)dic["value"]);
            _popUpManager.LoadPopUp(2);
            Invoke("ReloadScene", 2f);
        }
        else
            _popUpManager.FailPopUp(1);
    }

    private void ReloadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// A valid code puts its item in the postbox, which then opens.
    /// </summary>
    public void CouponCheck()
    {
        _playNANOOHandler.OnPostboxDelegate = OnCoupon;
        _playNANOO.Coupon(_couponText.text);
    }

    private void OnCoupon(Dictionary<string, object> dic)
    {
        if (dic["status"].Equals(ResultType.SUCCESS))
            PostboxItem(true);
        else
            _popUpManager.FailPopUp(1);
    }

    /// <summary>
    /// Posts the sum of the chapters' best stages, then shows the top of the list.
    /// </summary>
    public void ViewRanking()
    {
        int stage = 0;
        for (int i = 0; i < _generator._chapterMaxStage.Length; i++)
        {
            stage += _generator._chapterMaxStage[i];
        }
        _playNANOOHandler.OnRankingDelegate = OnRanking;
        _playNANOO.RankingRecord(stage);
        _playNANOO.Ranking();
    }

    private void OnRanking(Dictionary<string, object> dic)
    {
        // The record's answer carries no list.
        if (dic.ContainsKey("value"))
        {
            JSONArray list = JSON.Parse((string)dic["value"]).AsArray;
            for (int i = 0; i < _rankingText.Length; i++)
            {
                _rankingText[i].text = i < list.Count ? (i + 1) + ". " + list[i]["nickname"].Value + " " + list[i]["score"].Value : "";
            }
            OpenPopUp(_rankingPopUp);
        }
    }

    public void ForumThread(bool open)
    {
        if (open)
        {
            _playNANOOHandler.OnForumDelegate = OnForumThread;
            _playNANOO.ForumThread();
        }
        else
            _forumPopUp.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the newest thread; with none the popup stays closed.
    /// </summary>
    private void OnForumThread(Dictionary<string, object> dic)
    {
        JSONArray list = JSON.Parse((string)dic["value"]).AsArray;
        if (list.Count > 0)
        {
            _forumTitle.text = list[0]["title"].Value;
            _forumText.text = list[0]["summary"].Value;
            OpenPopUp(_forumPopUp);
        }
    }

    public void OpenHelp()
    {
        Application.OpenURL(_helpUrl);
    }

    public void OpenForum()
    {
        Application.OpenURL(_forumUrl);
    }

    public void FacebookFanPage()
    {
        _obraNix.FacebookFanPage();
    }

    public void TwitterFanPage()
    {
        _obraNix.TwitterFanPage();
    }

    void OpenPopUp(Animator popUp)
    {
        popUp.gameObject.SetActive(true);
        popUp.SetTrigger("Open");
    }
}
