/*
 * Shows _box with a given sprite and fires its Animator's Exit trigger; Awake caches the Image and
 * Animator that BoxAniStart relies on.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipChange : MonoBehaviour
{
    private void Awake()
    {
        this._boxImage = this._box.GetComponent<Image>();
        this._boxAni = this._box.GetComponent<Animator>();
    }

    public void BoxAniStart(Sprite sp)
    {
        this._boxImage.sprite = sp;
        this._box.SetActive(true);
        this._boxAni.SetTrigger("Exit");
    }

    private Image _boxImage;
    private Animator _boxAni;

    public GameObject _box;
}
