using UnityEngine;

/// <summary>
/// The story, replayed from the options.
/// </summary>
public class Story : MonoBehaviour
{
    public Animator _storyPopUp;

    public void OptionStory()
    {
        _storyPopUp.gameObject.SetActive(true);
        _storyPopUp.SetTrigger("Open");
    }
}
