/*
 * Plays _clip once through this object's AudioSource each time PlaySound runs.
 */
using UnityEngine;

public class PlayOneShot : MonoBehaviour
{
    public AudioClip _clip;

    public void PlaySound()
    {
        GetComponent<AudioSource>().PlayOneShot(_clip);
    }
}
