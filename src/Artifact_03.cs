/*
 * Base artifact: holds a level, shows current and next values, and applies its effect through the
 * virtual Upgrade. The level persists through ES2 under the tag "Save.txt?tag=" + _saveName +
 * _saveNum. The SaveLoadData load event restores the level and calls Upgrade(true) so subclasses
 * can skip recalculation. The NaNoo events copy the level into a string dictionary, or write a
 * dictionary value back into ES2. Subclasses override Upgrade, and some also override
 * CheckMaxLevel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Artifact_03 : MonoBehaviour
{
    protected Generator _generator;
    protected PlayerState _playerState;
    protected GameManager _gameManager;
    private string _savefileName = "Save.txt?tag=";
    public string _saveName;
    public int _saveNum;
    public Image _image;
    public Text _name;
    public int _calculNum;
    public int _curLevel;
    public Text _curLevelText;
    public Text _curInfoText;
    public Text _nextInfoText;
    public int _maxLevel;
    public GameObject _cheatBtn;

    protected virtual void Awake()
    {
        // Requires a ParentComponent on the root object of the hierarchy.
        _generator = transform.root.GetComponent<ParentComponent>()._generator;
        _playerState = transform.root.GetComponent<ParentComponent>()._playerState;
        _gameManager = transform.root.GetComponent<ParentComponent>()._gameManager;
    }

    /// <summary>
    /// These subscriptions are paired with the removals in OnDisable, so a disabled artifact
    /// receives no load or save events.
    /// </summary>
    protected virtual void OnEnable()
    {
        SaveLoadData.LoadEventArtifact += LoadArtifact;
        NaNooManager.NanooSaveEvent += RenreviaSave;
        NaNooManager.NanooLoadEvent += RenreviaLoad;
    }

    protected virtual void OnDisable()
    {
        SaveLoadData.LoadEventArtifact -= LoadArtifact;
        NaNooManager.NanooSaveEvent -= RenreviaSave;
        NaNooManager.NanooLoadEvent -= RenreviaLoad;
    }

    /// <summary>
    /// For example, level 10 with _calculNum 5 shows "50" now and "55" next. At max, the level text
    /// reads Max, the next field shows the final value and the current field is hidden.
    /// </summary>
    protected virtual void CheckMaxLevel()
    {
        if (_curLevel < _maxLevel)
        {
            _curInfoText.text = (_curLevel * _calculNum).ToString();
            _nextInfoText.text = ((_curLevel + 1) * _calculNum).ToString();
        }
        else
        {
            _curLevelText.text = "Max";
            _nextInfoText.text = (_curLevel * _calculNum).ToString();
            _curInfoText.enabled = false;
        }
    }

    public virtual void UpgradePublic()
    {
        // At max level the cheat button is hidden and the level, save and effect are left
        // unchanged.
        if (_curLevel.Equals(_maxLevel)) _cheatBtn.SetActive(false);
        else
        {
            _curLevel += 1;
            _curLevelText.text = _curLevel.ToString();
            CheckMaxLevel();
            // Passing false lets subclasses recompute dependent totals immediately, unlike during
            // a load.
            Upgrade(false);
            Save();
        }
    }

    /// <summary>
    /// Default effect: crazy-mode damage rate is ten per level.
    /// </summary>
    protected virtual void Upgrade(bool load)
    {
        _playerState._crazyModeDmgRate = _curLevel * 10;
    }

    protected virtual void Save()
    {
        ES2.Save(_curLevel, _savefileName + _saveName + _saveNum);
    }

    protected virtual void LoadArtifact(ES2Data es2data)
    {
        // If the tag is absent, the level keeps its inspector value and the UI is not refreshed.
        if (es2data.TagExists(_saveName + _saveNum))
        {
            _curLevel = es2data.Load<int>(_saveName + _saveNum);
            _curLevelText.text = _curLevel.ToString();
            CheckMaxLevel();
            Upgrade(true);
        }
    }

    protected virtual void RenreviaSave(ES2Data es2data, Dictionary<string, string> dic)
    {
        // Dictionary.Add throws on a repeated key, so each _saveName + _saveNum pair must be
        // unique among subscribed artifacts.
        if (es2data.TagExists(_saveName + _saveNum))
        {
            dic.Add(_saveName + _saveNum, _curLevel.ToString());
        }
    }

    protected virtual void RenreviaLoad(Dictionary<string, string> dic)
    {
        if (dic.ContainsKey(_saveName + _saveNum))
        {
            // Writes only to ES2 and leaves _curLevel unchanged, so the value takes effect at the
            // next LoadArtifact. int.Parse throws if the string is not numeric.
            ES2.Save(int.Parse(dic[_saveName + _saveNum]), _savefileName + _saveName + _saveNum);
        }
    }
}
