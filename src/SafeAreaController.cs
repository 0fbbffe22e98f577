/*
 * Adjusts layout on tall screens when the scene starts: if height is at least twice width, each
 * listed CanvasScaler is set to match width, then a per-scene tweak follows. Intro enlarges one
 * panel, Select moves both warriors to one spot, and Play runs SetPlusPos, which flags GameManager
 * and resizes the tab and book rectangles. UpdateSafeArea turns a pixel rectangle into normalized
 * anchors for one RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SafeAreaController : MonoBehaviour
{
    [HideInInspector]
    public Rect safeArea = new Rect(0, 102, 1125, 2202);
    Rect safeAreaXr = new Rect(0, 68, 750, 1468);
    public CanvasScaler[] _cs;
    public GameManager _gameManager;
    public RectTransform _safeAreaList;
    public GameObject[] _warrior;
    Vector2 saAnchorMin;
    Vector2 saAnchorMax;
    public Transform _petPos;
    public Transform _arrayPos;
    public Transform _pocketPos;
    public Transform _pet4Pos;
    public RectTransform _introScale;
    public RectTransform _mainPanelPos;
    public RectTransform[] _bPos; // 용사별 탭 포지션 
    public RectTransform[] _bookPos; // 용사별 탭 포지션 

    void Awake()
    {
        // Both values are ints, so the ratio truncates: 2436 / 1125 gives 2 and takes this branch,
        // while 1920 / 1080 gives 1 and leaves the layout as authored.
        if (Screen.height / Screen.width >= 2)
        {
            string sceneName;
            for (int i = 0; i < _cs.Length; i++)
            {
                // A value of 0 makes the scaler follow screen width alone.
                _cs[i].matchWidthOrHeight = 0;
            }
            sceneName = SceneManager.GetActiveScene().name;
            if (sceneName == "Intro")
            {
                _introScale.localScale = new Vector2(1.25f, 1.25f);
            }
            else if (sceneName == "Select")
            {
                _warrior[0].transform.localScale = _warrior[1].transform.localScale = new Vector3(1f, 1f, -1f);
                _warrior[0].transform.position = _warrior[1].transform.position = new Vector3(0, -2.9f, -1);
            }
            else if (sceneName == "Play")
            {
                SetPlusPos();
            }
        }
    }

    /// <summary>
    /// Divides the rectangle by the screen size to get anchors in 0..1; a rect (0, 100, 1000, 1800)
    /// on a 1000 x 2000 screen gives anchorMin (0, 0.05) and anchorMax (1, 0.95).
    /// </summary>
    void UpdateSafeArea(Rect safeArea, Vector2 screen)
    {
        saAnchorMin.x = safeArea.x / screen.x;
        saAnchorMin.y = safeArea.y / screen.y;

        saAnchorMax.x = (safeArea.x + safeArea.width) / screen.x;
        saAnchorMax.y = (safeArea.y + safeArea.height) / screen.y;

        _safeAreaList.anchorMin = saAnchorMin;
        _safeAreaList.anchorMax = saAnchorMax;
    }

    /// <summary>
    /// Fixed values for another tall-screen layout; _bookPos needs four entries, and the hammer
    /// positions go straight into GameManager's arrays.
    /// </summary>
    void SetXPos()
    {
        _petPos.position = new Vector2(0.5f, -0.5f);
        _pet4Pos.position = new Vector3(-2.2f, 2.5f, -1.5f);
        _arrayPos.localScale = new Vector2(.8f, 1f);
        _pocketPos.transform.position = new Vector2(.7f, 0f);
        _mainPanelPos.anchoredPosition = new Vector2(0f, 20f);
        _bPos[0].offsetMin = new Vector2(0, -2050);
        _bPos[1].offsetMin = new Vector2(0, -1900);
        _bPos[2].offsetMin = new Vector2(0, -3500);
        _bPos[3].offsetMin = new Vector2(0, -2600);
        for (int i = 0; i < 4; i++)
        {
            _bookPos[i].sizeDelta = new Vector2(720, 2150);
        }
        _gameManager._makeHammerXpos[0] = -3;
        _gameManager._makeHammerXpos[1] = 3;
        _gameManager._makeHammerYpos[0] = 0;
        _gameManager._makeHammerYpos[1] = -6;
    }

    /// <summary>
    /// Play-scene layout for tall screens; it indexes _bPos and _bookPos from 0 to 3, so both
    /// arrays need four entries.
    /// </summary>
    void SetPlusPos()
    {
        _gameManager._s8Plus = true;
        _petPos.position = new Vector2(0.5f, -0.5f);
        _pet4Pos.position = new Vector3(-2.2f, 2.5f, -1.5f);
        _arrayPos.localScale = new Vector2(.9f, 1f);
        _bPos[0].offsetMin = new Vector2(0, -2000);
        _bPos[1].offsetMin = new Vector2(0, -1850);
        _bPos[2].offsetMin = new Vector2(0, -3450);
        _bPos[3].offsetMin = new Vector2(0, -2550);
        for (int i = 0; i < 4; i++)
        {
            _bookPos[i].sizeDelta = new Vector2(720, 2100);
        }
    }
}
