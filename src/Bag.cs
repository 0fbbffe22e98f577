/*
 * Plays the bag icon's Scale animation with a button sound when this bag is not the current
 * pocket, or an error sound if it is. Enabling the bag shows its icon.
 */
using UnityEngine;

public class Bag : MonoBehaviour
{
    public SoundManager _soundManager;
    public GameManager _gameManager;
    private Animator _animator;
    public int _bagNum;
    public GameObject _bagIcon;

    private void Awake()
    {
        // The Animator is taken from _bagIcon, so the icon object must carry one.
        _animator = _bagIcon.GetComponent<Animator>();
    }

    private void OnEnable()
    {
        _bagIcon.SetActive(value: true);
    }

    public void InPocket()
    {
        if(_bagNum != _gameManager._curPocket)
        {
            _soundManager.BtnSound();
            _animator.SetTrigger("Scale");
        }
        else _soundManager._error.PlaySound();
    }
}
