/*
 * Manages the save file: on start it may restore from an encrypted backup, then hands the loaded
 * data to subscribers through static events, with the seconds elapsed since the last saved end
 * time. A coroutine autosaves every 300 seconds; pausing and quitting write the end time and fire
 * the save events, and quitting also writes the encrypted backup that a later restore reads. The
 * _del flag, set by DeleteAll, stops the end-time, pause and quit saves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SaveLoadData : MonoBehaviour
{
    public delegate void SaveEventHandler();
    public static event SaveEventHandler TimeSaveEvent;
    public static event SaveEventHandler CoroutineSaveEvent;

    string _saveName = "Save.txt";
    string _saveTagName = "Save.txt?tag=";
    public bool _del;
    public bool _nanooLoading;
    public int _savePopUpNum;

    public delegate void LoadEventHandler(ES2Data es2data);
    public static event LoadEventHandler LoadEventUpgrade;
    public static event LoadEventHandler LoadEventArtifact;
    public static event LoadEventHandler LoadEventEquip;
    public static event LoadEventHandler LoadEventManager;

    public delegate void LoadTimeEventHandler(ES2Data es2data, float time);
    public static event LoadTimeEventHandler TimeLoadEvent;
    public static event LoadTimeEventHandler PauseOnLoadEvent;
    public NaNooManager _naNooManager;
    OptionManager _optionManager;
    PopUpManager _popUpManager;
    ES2Data _es2data;
    WaitForSeconds saveTime = new WaitForSeconds(300);
    string _extraSaveFileName01 = "ExtraSave01.txt";
    /// <summary>
    /// Stays true until Load finishes, so OnApplicationPause neither saves nor reloads before the
    /// first load.
    /// </summary>
    bool _start = true;
    readonly string _passWord = "YOUR_SAVE_PASSWORD";

    private void Awake()
    {
        _optionManager = transform.parent.GetComponent<ParentComponent>()._optionManager;
        _popUpManager = transform.parent.GetComponent<ParentComponent>()._popUpManager;
    }

    private void OnEnable()
    {
        NaNooManager.NanooSaveEvent += NanooSave;
        NaNooManager.NanooLoadEvent += NanooLoad;
    }

    /// <summary>
    /// The "Save" pref equal to 1 forces a restore from the encrypted backup. The same restore
    /// happens when the level tag is missing or below 2. The restored save is then loaded.
    /// </summary>
    void Start()
    {
        _es2data = ES2.LoadAll(_saveName);
        if (PlayerPrefs.HasKey("Save"))
        {
            if (PlayerPrefs.GetInt("Save").Equals(1))
            {
                PlayerPrefs.SetInt("Save", 0);
                ResetData();
            }
            else if (!_es2data.TagExists("MMTLv0"))
            {
                ResetData();
            }
            else if (_es2data.Load<int>("MMTLv0") < 2)
            {
                ResetData();
            }
        }
        Load();
        StartCoroutine(CoroutineTimeSave());
    }

    void ResetData()
    {
        // Reads the backup written by OnApplicationQuit, decrypts it with the same password and
        // hands the JSON to NaNooManager, then rereads the save file so _es2data matches its
        // contents after the restore.
        string json = easy.Crypto.decrypt(ES2.LoadRaw(_extraSaveFileName01), _passWord);
        _naNooManager.JsonLoad(json);
        _es2data = ES2.LoadAll(_saveName);
    }

    IEnumerator CoroutineTimeSave()
    {
        while (true)
        {
            yield return saveTime;
            SaveTime();
            CoroutineSaveEvent();
        }
    }

    void SaveTime()
    {
        // Counts autosaves up to 35 and shows pop-up 3 on the next tick, so with 300-second ticks
        // it appears once every 36 ticks, about every three hours of running time.
        if (_savePopUpNum.Equals(35))
        {
            _savePopUpNum = 0;
            _popUpManager.LoadPopUp(3);
        }
        else
        {
            _savePopUpNum++;
        }
        ES2.Save(_savePopUpNum, _saveTagName + "SNUM");
    }

    void Load()
    {
        // These four events are invoked without a null check, so each needs a subscriber before
        // Start runs; TimeLoadEvent fires only when an end time was saved.
        LoadEventUpgrade(_es2data);
        LoadEventArtifact(_es2data);
        LoadEventEquip(_es2data);
        LoadEventManager(_es2data);
        if (_es2data.TagExists("ET"))
        {
            TimeLoadEvent(_es2data, TimeCalcul(_es2data));
        }
        _start = false;
        if (_es2data.TagExists("SNUM"))
        {
            _savePopUpNum = _es2data.Load<int>("SNUM");
            // A stored count above 35 would never meet the equality test in SaveTime, so it starts
            // over at 0.
            if (_savePopUpNum > 35)
            {
                _savePopUpNum = 0;
            }
        }
    }

    /// <summary>
    /// Returns whole seconds from the saved end time to now, clamped to 0..86400; an end time 30
    /// hours back gives 108000, cut to 86400, and one in the future gives 0.
    /// </summary>
    private float TimeCalcul(ES2Data es2data)
    {
        float time = 0;
        if (es2data.TagExists("ET"))
        {
            DateTime startDate = Convert.ToDateTime(es2data.Load<string>("ET"));

            time = (float)(UnbiasedTime.Instance.Now() - startDate).TotalSeconds;
            time = Mathf.Round(time);
        }
        if (time > 86400)
        {
            time = 86400;
        }
        else if (time < 0)
        {
            time = 0;
        }
        return time;
    }

    public void EndTimeSave()
    {
        if (!_del)
        {
            // Written under the ET tag that TimeCalcul reads on the next load or resume.
            ES2.Save(UnbiasedTime.Instance.Now().ToString(), _saveTagName + "ET");
            TimeSaveEvent();
            CoroutineSaveEvent();
        }
    }

    void OnApplicationPause(bool isPaused)
    {
        if (!_del)
        {
            if (!_start)
            {
                if (isPaused)
                {
                    EndTimeSave();
                }
                else
                {
                    if (ES2.Exists(_saveName))
                    {
                        _es2data = ES2.LoadAll(_saveName);
                        PauseOnLoadEvent(_es2data, TimeCalcul(_es2data));
                    }
                }
            }
        }
    }

    public void OnApplicationQuit()
    {
        if (!_del)
        {
            EndTimeSave();
            _optionManager.QuitGameSetNotification();
            // A Review tag clears the Save pref, so the next Start won't force a restore from
            // backup.
            if (_es2data.TagExists("Review"))
            {
                PlayerPrefs.SetInt("Save", 0);
            }
            // ResetData decrypts this file, so both sides must use the same password.
            string json = easy.Crypto.encrypt(_naNooManager.JsonSave(), _passWord);
            ES2.SaveRaw(json, _extraSaveFileName01);
        }
    }

    public void DeleteAll()
    {
        // Set before deleting so the pause and quit handlers don't write the file back.
        _del = true;
        ES2.Delete(_saveName);
    }

    /// <summary>
    /// Copies the end time into the dictionary, and NanooLoad writes it back, so offline time
    /// survives a round trip through NaNooManager.
    /// </summary>
    void NanooSave(ES2Data es2data, Dictionary<string, string> dic)
    {
        if (es2data.TagExists("ET"))
        {
            dic.Add("ET", es2data.Load<string>("ET"));
        }
    }

    void NanooLoad(Dictionary<string, string> dic)
    {
        if (dic.ContainsKey("ET"))
        {
            ES2.Save(dic["ET"], _saveTagName + "ET");
        }
    }
}
