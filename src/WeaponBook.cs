/*
 * Tracks which weapon levels are unlocked in a collection book, and whether each level's diamond
 * reward is pending or claimed. BookNewItem reveals a level and marks its reward pending.
 * ClickRewardBtn claims it, and the mark objects stay lit while any level is still pending. The
 * handlers hooked up in OnEnable keep only pending levels: Save writes a count plus one indexed
 * key per level, and Load rebuilds the grid and re-marks those levels. The Nanoo handlers copy the
 * same keys between local storage and a string dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponBook : MonoBehaviour
{
    public PlayFirst _playFirst;
    public FxObjPool _fxObjPool;
    public EquipWeapon _equipWeapon;

    /// <summary>
    /// Prefix on every key written with ES2.Save; Load and NanooSave read these entries back
    /// through ES2Data by tag name alone.
    /// </summary>
    string _saveFileName = "Save.txt?tag=";
    List<int> booklist = new List<int>();
  
    PopUpManager _popUpManager;

    GameManager _gameManager;

    public GameObject _bookMark, _btnMark; 
    public GameObject[] _hideBox;
    public GameObject[] _reward;
    public Image[] _image;
    public int[] _rewardState;
    public bool _review;

    public string _countSaveName;
    public string _saveName;
    public string[] _achieveId;

    private void Awake()
    { 
        _popUpManager = transform.root.GetComponent<ParentComponent>()._popUpManager;
        _gameManager = transform.root.GetComponent<ParentComponent>()._gameManager;
    }
    
    /// <summary>
    /// Hooks persistence into the save/load and Nanoo events so it runs whenever those managers
    /// raise them.
    /// </summary>
    private void OnEnable()
    { 
        SaveLoadData.TimeSaveEvent += new SaveLoadData.SaveEventHandler(Save);
        SaveLoadData.LoadEventManager += Load;

        NaNooManager.NanooSaveEvent += new NaNooManager.NanooSaveEventHandler(NanooSave);
        NaNooManager.NanooLoadEvent += new NaNooManager.NanooLoadEventHandler(NanooLoad);
    }

    /// <summary>
    /// level is zero-based, so unlocking index 1 calls CheckAchieve(2), the one value that can
    /// finish PlayFirst.
    /// </summary>
    public void BookNewItem(int level, int maxLevel)
    {
        CheckAchieve(level + 1);

        _hideBox[level].SetActive(false);
        _reward[level].SetActive(true);

        _rewardState[level] = 1;//보상 없음 0 보상있음 1 보상받음 2

        _image[level].color = Color.white; 
        _image[level].GetComponent<Button>().enabled = true;
        // Unless this is the last level, the following slot shows as a black silhouette with its
        // button disabled.
        if(level != maxLevel - 1)
        {
            var nextLevel = level + 1;
            _hideBox[nextLevel].SetActive(false);
            _image[nextLevel].color = Color.black;
            _image[nextLevel].GetComponent<Button>().enabled = false;
        }

        _bookMark.SetActive(true);
        _btnMark.SetActive(true);
    }

    /// <summary>
    /// num comes from the UI and is one-based, so num 3 claims index 2.
    /// </summary>
    public void ClickRewardBtn(int num)
    {
        var level = num - 1;
        _reward[level].SetActive(false);
        _fxObjPool.ShowFx(_reward[level].transform.parent);
        _rewardState[level] = 2; 
        _btnMark.SetActive(false);
        _bookMark.SetActive(false);
        CheckMark(_image[level].rectTransform);
    }
     
    /// <summary>
    /// Grants 10 diamonds, then turns the marks back on if any level below _maxMakeTearLevel is
    /// still pending, because ClickRewardBtn switched them off unconditionally.
    /// </summary>
    void CheckMark(RectTransform tr)
    { 
        _gameManager._diamond += 10;
        _gameManager.ShowPowertext(true, _gameManager._diamondText, _gameManager._diamond, _gameManager._diamondScaleAni);
        
        for (int i = 0; i < _equipWeapon._maxMakeTearLevel; i++)
        {
            if (_rewardState[i].Equals(1))
            {
                _btnMark.SetActive(true);
                _bookMark.SetActive(true);
            }
        } 
    }

    public void ClickBookBtn(int num)
    {
        var level = num - 1;
        _popUpManager.BookPopUp(_image[level].sprite, _equipWeapon._objectsName[level].text, num);
    }

    public void CheckAchieve(int level)
    { 
        // Skipped in review mode, which Load sets when the "Review" tag exists.
        if (!_review && level.Equals(2) && _playFirst != null)
        {
            _playFirst.MakeWeaponFinish();
        }
    } 

    public void CheckAchieveReset(int level)
    { 
        // Reports 100 progress for the achievement at index level - 1 and ignores the callback
        // result.
        Social.ReportProgress(_achieveId[level - 1], 100, (bool success) => { });
    } 

    void Save()
    { 
        booklist.Clear();
        // Only state 1 (pending) is stored, so claimed rewards come back after Load with no reward
        // shown.
        for (int i = 0; i < _equipWeapon._maxMakeTearLevel; i++)
        {
            if (_rewardState[i].Equals(1))
            {
                booklist.Add(i);
            }
        } 
        // Count first, then keys _saveName+0 to _saveName+(count-1); for example, pending levels 1
        // and 4 give count 2, key 0 = 1 and key 1 = 4.
        ES2.Save(booklist.Count, _saveFileName + _countSaveName);
        for (int i = 0; i < booklist.Count; i++)
        {
            ES2.Save(booklist[i], _saveFileName + _saveName + i);
        }
    }

    void Load(ES2Data es2data)
    {
        int maxLevel = _equipWeapon._maxMakeTearLevel; 
        for (int i = 0; i < maxLevel; i++)
        {
            _hideBox[i].SetActive(false);
            _image[i].color = Color.white;
            _image[i].GetComponent<Button>().enabled = true;
        }
        // When fewer levels are unlocked than slots exist, slot maxLevel is the next locked one;
        // with maxLevel 3 of 5, slots 0 to 2 show and slot 3 is black.
        if(maxLevel != _hideBox.Length)
        {
            _hideBox[maxLevel].SetActive(false);
            _image[maxLevel].color = Color.black;
            _image[maxLevel].GetComponent<Button>().enabled = false;
        }
 
        if (es2data.TagExists(_countSaveName))
        {
            int count = es2data.Load<int>(_countSaveName);

            if (count > 0)
            {
                _btnMark.SetActive(true);
                _bookMark.SetActive(true); 
            } 
            for (int i = 0; i < count; i++)
            {
                int level = es2data.Load<int>(_saveName + i);
                _reward[level].SetActive(true);
                _rewardState[level] = 1;
            }
        }
        if (es2data.TagExists("Review")) //개편 리뷰 보안 
        {
            _review = true;
        }
    }

    /// <summary>
    /// Copies the stored count and each existing per-level entry into dic as strings, keyed without
    /// the file prefix; Dictionary.Add throws if a key is already present.
    /// </summary>
    void NanooSave(ES2Data es2data, Dictionary<string, string> dic)
    {
        if (es2data.TagExists(_countSaveName))
        {
            dic.Add(_countSaveName, es2data.Load<int>(_countSaveName).ToString());
        }
        int count = es2data.TagExists(_countSaveName) ? es2data.Load<int>(_countSaveName) : 0;
        for (int i = 0; i < count; i++)
        {
            if (es2data.TagExists(_saveName + i))
            {
                dic.Add(_saveName + i, es2data.Load<int>(_saveName + i).ToString());
            }
        }
    }

    /// <summary>
    /// Reverses NanooSave: each string is parsed and written locally with the prefix, and int.Parse
    /// throws on non-numeric text.
    /// </summary>
    void NanooLoad(Dictionary<string, string> dic)
    { 
        if (dic.ContainsKey(_countSaveName))
        {
            ES2.Save(int.Parse(dic[_countSaveName]), _saveFileName + _countSaveName);
        }
        int count = dic.ContainsKey(_countSaveName) ? int.Parse(dic[_countSaveName]) : 0;
        for (int i = 0; i < count; i++)
        {
            // Missing per-level keys are skipped, but the count is still saved unchanged.
            if (dic.ContainsKey(_saveName + i))
            {
                ES2.Save(int.Parse(dic[_saveName + i]), _saveFileName + _saveName + i);
            }
        }
    }
}
