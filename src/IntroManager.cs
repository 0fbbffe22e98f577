/*
 * Drives the title screen. It works out from the save file and PlayerPrefs whether this is a first
 * visit, picks and stores a language, signs in through Social, and shows a consent popup before
 * the title animation starts. The order is CheckStart, then LogIn, then LoadStart two seconds
 * later. LoadStart either proceeds or opens the popup, and ClickAgreeOKBtn returns to it once the
 * player has agreed. ClickPlayBtn then loads a scene chosen by the saved scene progress value.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class IntroManager : MonoBehaviour
{
    private string _saveFileName = "Save.txt?tag=";
    private string _saveName = "Save.txt";
    private SystemLanguage _lang;
    public Load _load;    
    public SetLanguage[] _setLanguage;
    public Animator _titleImageAni;
    public GameObject _startBtn;
    public GameObject _caution;
    public PlayOneShot _btn;
    public Animator _permissionPopUp;
    public Animator _gDRPPopUp;
    public GameObject[] _gDRPMark;
    private bool _gDRPOk;
    public bool _firstVisit;
    private string _nickName;
    private int _langNum;

    /// <summary>
    /// Loaded from the "ScPro" tag; it stays 0 when absent, which sends the play button to the
    /// Story scene.
    /// </summary>
    private int _sceneProccess;

    void Start()
    {
        CheckStart();       
    }

    void CheckStart()
    {
        // Without a save file, an existing PlayerPrefs key counts as a returning player and skips
        // UUID creation and language detection. _langNum then stays 0, so LogIn applies language
        // 0.
        if (!ES2.Exists(_saveName))
        {
            if (PlayerPrefs.HasKey("Save"))
                PlayerPrefs.SetInt("Save", 1);
            else
            {
                _firstVisit = true;
                ES2.Save(System.Guid.NewGuid().ToString(), _saveFileName + "UUID");
                _lang = Application.systemLanguage;
                SetLanguage();
            }
        }
        else
        {
            // With a save file, a stored scene progress or a PlayerPrefs key marks a returning
            // player; otherwise it is still treated as a first visit.
            if(ES2.Exists(_saveFileName + "ScPro"))
            {
                _firstVisit = false;
                _sceneProccess = ES2.Load<int>(_saveFileName + "ScPro");
            }
            else if (PlayerPrefs.HasKey("Save"))
            {
                _firstVisit = false;
                PlayerPrefs.SetInt("Save", 1);
            }
            else
                _firstVisit = true;

            if (ES2.Exists(_saveFileName + "LangNum"))
            {
                _langNum = ES2.Load<int>(_saveFileName + "LangNum");
                // _langNum comes straight from the file, so it must be a valid index into
                // _setLanguage.
                _setLanguage[_langNum].ApplyLanguage();
            }
            else
            {
                _lang = Application.systemLanguage;
                SetLanguage();
            }
        }

        LogIn();
    }

    private void LogIn()
    {
        if (_firstVisit)
        {
            // Authentication is asynchronous, and the nickname falls back to "Guest" when it
            // fails; either way the result is saved.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    _nickName = Social.localUser.userName;
                    ES2.Save(Social.localUser.id, _saveFileName + "StID");
                }
                else
                {
                    _nickName = "Guest";
                }

                ES2.Save(_nickName, _saveFileName + "NickName");
            });
        }
        else
        {
            _setLanguage[_langNum].ApplyLanguage();            

            if (ES2.Exists(_saveFileName + "NickName"))
                _nickName = ES2.Load<string>(_saveFileName + "NickName");

            if (Social.localUser.authenticated)
            { 
                // A returning player saved as "Guest" gets the platform user name and ID once
                // authenticated.
                if(_nickName.Equals("Guest"))
                {
                    _nickName = Social.localUser.userName;
                    ES2.Save(Social.localUser.id, _saveFileName + "StID");
                    ES2.Save(_nickName, _saveFileName + "NickName");
                }                
            }
        }

        // Invoke finds LoadStart by its name as a string, so renaming the method breaks this
        // silently. The delay does not wait for the authentication callback.
        Invoke("LoadStart", 2f);
    }

    public void LoadStart()
    {
        // A stored consent flag skips the popup. ClickAgreeOKBtn writes it once the player agreed
        // and re-enters here.
        if (ES2.Exists(_saveFileName + "GDRP"))
        {
            _caution.SetActive(false);
            _titleImageAni.enabled = true;
        }
        else
            CheckGDRP();
    }

    /// <summary>
    /// Shows the consent popup through the animator's "Open" trigger; the flow continues only
    /// through ClickAgreeOKBtn.
    /// </summary>
    void CheckGDRP()
    {
        _gDRPPopUp.gameObject.SetActive(true);
        _gDRPPopUp.SetTrigger("Open");     
    }

    public void ClickReadBtn()
    {        
        Application.OpenURL("https://game-service.playnanoo.com/privacy");
    }

    /// <summary>
    /// Toggles the agreement flag, and both check marks always follow it.
    /// </summary>
    public void ClickAgreeBtn()
    {
        if(_gDRPOk)
        {
            _gDRPOk = false;
            _gDRPMark[0].SetActive(false);
            _gDRPMark[1].SetActive(false);
        }        
        else
        {
            _gDRPOk = true;
            _gDRPMark[0].SetActive(true);
            _gDRPMark[1].SetActive(true);
        }
    }

    /// <summary>
    /// Does nothing until agreed. It saves the flag first so that LoadStart takes the
    /// stored-consent branch.
    /// </summary>
    public void ClickAgreeOKBtn()
    {
        if (!_gDRPOk)
            return;
        ES2.Save(true, _saveFileName + "GDRP");
        _gDRPPopUp.gameObject.SetActive(false);

        LoadStart();
    }

    /// <summary>
    /// Leaves the screen in the same state as LoadStart's stored-consent branch: caution hidden and
    /// title animation running.
    /// </summary>
    public void RequestPermission()
    {
        _permissionPopUp.gameObject.SetActive(false);
        _caution.SetActive(false);
        _titleImageAni.enabled = true;
    }

    /// <summary>
    /// Progress values 0 to 3 map to Story, Select, Tutorial and Play; any other value only plays
    /// the button sound.
    /// </summary>
    public void ClickPlayBtn()
    {
        _btn.PlaySound();

        switch(_sceneProccess)
        {
            default:
                break;
            case 0:
                _load.LoadStart("Story");
                break;
            case 1:
                _load.LoadStart("Select");
                break;
            case 2:
                _load.LoadStart("Tutorial");
                break;
            case 3:
                _load.LoadStart("Play"); 
                break;
        }
        
    }

    /// <summary>
    /// Maps the system language to an index from 0 to 14, so _setLanguage needs 15 entries;
    /// unsupported languages fall back to index 0. The chosen index is saved for later launches.
    /// </summary>
    private void SetLanguage()
    {
        switch (_lang)
        {
            case SystemLanguage.English:
                _setLanguage[0].ApplyLanguage();
                _langNum = 0;
                break;
            case SystemLanguage.Korean:
                _setLanguage[1].ApplyLanguage();
                _langNum = 1;
                break;
            case SystemLanguage.French:
                _setLanguage[2].ApplyLanguage();
                _langNum = 2;
                break;
            case SystemLanguage.German:
                _setLanguage[3].ApplyLanguage();
                _langNum = 3;
                break;
            case SystemLanguage.Indonesian:
                _setLanguage[4].ApplyLanguage();
                _langNum = 4;
                break;
            case SystemLanguage.Italian:
                _setLanguage[5].ApplyLanguage();
                _langNum = 5;
                break;
            case SystemLanguage.Japanese:
                _setLanguage[6].ApplyLanguage();
                _langNum = 6;
                break;
            case SystemLanguage.Portuguese:
                _setLanguage[7].ApplyLanguage();
                _langNum = 7;
                break;
            case SystemLanguage.Russian:
                _setLanguage[8].ApplyLanguage();
                _langNum = 8;
                break;
            case SystemLanguage.Spanish:
                _setLanguage[9].ApplyLanguage();
                _langNum = 9;
                break;
            case SystemLanguage.Turkish:
                _setLanguage[10].ApplyLanguage();
                _langNum = 10;
                break;
            case SystemLanguage.ChineseSimplified:
                _setLanguage[11].ApplyLanguage();
                _langNum = 11;
                break;
            case SystemLanguage.ChineseTraditional:
                _setLanguage[12].ApplyLanguage();
                _langNum = 12;
                break;
            case SystemLanguage.Thai:
                _setLanguage[13].ApplyLanguage();
                _langNum = 13;
                break;
            case SystemLanguage.Vietnamese:
                _setLanguage[14].ApplyLanguage();
                _langNum = 14;
                break;
            default:
                _setLanguage[0].ApplyLanguage();
                _langNum = 0;
                break;
        }

        ES2.Save(_langNum, _saveFileName + "LangNum");
    }
}
