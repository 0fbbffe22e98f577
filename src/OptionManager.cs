using UnityEngine;

/// <summary>
/// The options: the review prompt, the notification setting and the marks of the social pages
/// not yet visited.
/// </summary>
public class OptionManager : MonoBehaviour
{
    private string _saveFileName = "Save.txt?tag=";
    public Animator _reviewPopUp;
    public Animator _ratePopUp;
    public GameObject[] _visitMark;
    public string _storeUrl;
    public bool _alram;

    private void OnEnable()
    {
        SaveLoadData.LoadEventManager += Load;
    }

    public void ClickReviewBtn(bool like)
    {
        if (like)
        {
            _ratePopUp.gameObject.SetActive(true);
            _ratePopUp.SetTrigger("Open");
        }
        else
            _reviewPopUp.SetTrigger("Close");
    }

    public void RequestReview()
    {
        ES2.Save(true, _saveFileName + "Review");
        Application.OpenURL(_storeUrl);
    }

    public void SetOnAlram()
    {
        _alram = true;
        ES2.Save(true, _saveFileName + "Alram");
    }

    /// <summary>
    /// Offline coins stop growing after a day (SaveLoadData), so the reminder comes then.
    /// </summary>
    public void QuitGameSetNotification()
    {
        if (_alram)
            LocalNotification.Schedule("Offline reward is full", 86400);
    }

    public void CheckFirstVisit(int num)
    {
        ES2.Save(true, _saveFileName + "Visit" + num);
        _visitMark[num].SetActive(false);
    }

    void Load(ES2Data es2data)
    {
        _alram = es2data.TagExists("Alram");
        for (int i = 0; i < _visitMark.Length; i++)
        {
            if (es2data.TagExists("Visit" + i))
                _visitMark[i].SetActive(false);
        }
    }
}
