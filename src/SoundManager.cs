/*
 * Holds one PlayOneShot per game sound; only the button click has its own method here.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public PlayOneShot _btn;
    public PlayOneShot _boom;
    public PlayOneShot _coin;
    public PlayOneShot _error;
    public PlayOneShot _hammer;
    public PlayOneShot _lvUp;
    public PlayOneShot _upgrade;
    public PlayOneShot _yeah;

    public void BtnSound()
    {
        _btn.PlaySound();
    }
}
