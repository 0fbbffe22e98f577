using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chapters and the map: new best tiers raise the map levels, which open chapters. The chapter
/// buttons pick the battle's chapter, and the dungeon runs apart from the stages.
/// </summary>
public class StageManager : MonoBehaviour
{
    private string _saveFileName = "Save.txt?tag=";
    private Generator _generator;
    private PopUpManager _popUpManager;
    public Text _stageText;
    public Animator _stageAni;
    public GameObject[] _background;
    public GameObject _dungenPannel;
    public int[] _chapterOpenLevel;
    public int _chapNum;
    public int _mapLevel;
    public int _petMapLevel;

    private void Awake()
    {
        _generator = transform.root.GetComponent<ParentComponent>()._generator;
        _popUpManager = transform.root.GetComponent<ParentComponent>()._popUpManager;
    }

    private void OnEnable()
    {
        BossTimer.StageBack += StageBack;
        SaveLoadData.LoadEventManager += Load;
        NaNooManager.NanooSaveEvent += NanooSave;
        NaNooManager.NanooLoadEvent += NanooLoad;
    }

    public void CheckMapLevel()
    {
        _mapLevel++;
        ES2.Save(_mapLevel, _saveFileName + "MapLv");
        CheckChapter();
    }

    public void CheckPetMapLevel()
    {
        _petMapLevel++;
        ES2.Save(_petMapLevel, _saveFileName + "PetMapLv");
    }

    /// <summary>
    /// _chapterOpenLevel[n] is the weapons' map level that opens chapter n + 1.
    /// </summary>
    void CheckChapter()
    {
        while (_chapNum < _chapterOpenLevel.Length && _mapLevel >= _chapterOpenLevel[_chapNum])
            _chapNum++;
    }

    public void ChangeStageBackground()
    {
        for (int i = 0; i < _background.Length; i++)
            _background[i].SetActive(i == _generator._curChapter - 1);
    }

    /// <summary>
    /// An open chapter becomes the battle's chapter at its best stage; ClickStart then starts it.
    /// </summary>
    public void ClickChapterBtn(int chapter)
    {
        if (chapter <= _chapNum)
        {
            _generator._curChapter = chapter;
            _generator._curStage = System.Math.Max(1, _generator._chapterMaxStage[chapter - 1]);
        }
        else
            _popUpManager.CautionPopUp(0);
    }

    public void ClickStart()
    {
        StartBattle();
    }

    public void ClickDungenBtn()
    {
        _dungenPannel.SetActive(true);
    }

    public void ClickStartDungen()
    {
        _generator._special = true;
        StartBattle();
    }

    public void PassCheck()
    {
        _generator._special = false;
        StartBattle();
    }

    /// <summary>
    /// The boss outlived the timer: the stage starts over from its first monster.
    /// </summary>
    void StageBack()
    {
        _popUpManager.CautionPopUp(4);
        _stageAni.SetTrigger("Back");
        StartBattle();
    }

    /// <summary>
    /// Clears the monster at the spawn point and regenerates at the current chapter and stage.
    /// </summary>
    void StartBattle()
    {
        _generator.CheckMonsterCount();
        _generator._curMonKillCount = 0;
        ChangeStageBackground();
        _generator.CalculTotal();
        _generator.Regen();
    }

    void Load(ES2Data es2data)
    {
        if (es2data.TagExists("MapLv"))
            _mapLevel = es2data.Load<int>("MapLv");

        if (es2data.TagExists("PetMapLv"))
            _petMapLevel = es2data.Load<int>("PetMapLv");

        CheckChapter();
    }

    void NanooSave(ES2Data es2data, Dictionary<string, string> dic)
    {
        if (es2data.TagExists("MapLv"))
            dic.Add("MapLv", _mapLevel.ToString());

        if (es2data.TagExists("PetMapLv"))
            dic.Add("PetMapLv", _petMapLevel.ToString());
    }

    /// <summary>
    /// Cloud values go to the save file only; they take effect on the next Load.
    /// </summary>
    void NanooLoad(Dictionary<string, string> dic)
    {
        if (dic.ContainsKey("MapLv"))
            ES2.Save(int.Parse(dic["MapLv"]), _saveFileName + "MapLv");

        if (dic.ContainsKey("PetMapLv"))
            ES2.Save(int.Parse(dic["PetMapLv"]), _saveFileName + "PetMapLv");
    }
}
