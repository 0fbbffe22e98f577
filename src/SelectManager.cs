/*
 * Runs the character choice screen: ClickBtn swaps which of two warriors is shown under a smoke
 * effect, AniEndEvent then swaps the left and right arrows, and ClickPlayBtn saves the shown
 * warrior's index and a progress value of 2 before loading the Tutorial scene.
 */
using UnityEngine;

public class SelectManager : MonoBehaviour
{
    public Load _load;
    public PlayOneShot _btn;
    public PlayOneShot _boom;
    public GameObject[] _warrior;
    public Animator _smokeAni;
    public GameObject _rightBtn;
    public GameObject _leftBtn;
    public GameObject _playBtn;
    string _saveFileName = "Save.txt?tag=";
    public int _warriorId;

    public void ClickBtn()
    {
        _btn.PlaySound();
        _boom.PlaySound();
        _smokeAni.gameObject.SetActive(true);
        _smokeAni.SetTrigger("Smoke");
        // Reads the arrow state before AniEndEvent flips it: while the right arrow shows, warrior
        // 1 is revealed.
        if (_rightBtn.activeInHierarchy)
        {
            _warrior[1].SetActive(true);
            _warrior[0].SetActive(false);
        }
        else
        {
            _warrior[0].SetActive(true);
            _warrior[1].SetActive(false);
        }
    }

    public void AniEndEvent()
    {
        if (_rightBtn.activeInHierarchy)
        {
            _rightBtn.SetActive(false);
            _leftBtn.SetActive(true);
        }
        else
        {
            _rightBtn.SetActive(true);
            _leftBtn.SetActive(false);
        }
    }

    public void SmokeEnd()
    {
        _smokeAni.gameObject.SetActive(false);
    }

    public void ClickPlayBtn()
    {
        _btn.PlaySound();
        // The saved index is whichever warrior is active, 0 or 1.
        if (_warrior[0].activeInHierarchy)
        {
            _warriorId = 0;
        }
        else
        {
            _warriorId = 1;
        }
        ES2.Save(_warriorId, _saveFileName + "ID");
        ES2.Save(2, _saveFileName + "ScPro");
        _load.LoadStart("Tutorial");
    }
}
