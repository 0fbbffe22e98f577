using UnityEngine;

/// <summary>
/// Tab switcher of the book and option panels: shows one page and hides the others.
/// </summary>
public class ClickPannel : MonoBehaviour
{
    public GameObject[] _bookPanel;
    public GameObject[] _optionPanel;
    public GameObject _backBtn;

    public void ClickPanelBtn(int tap)
    {
        ShowPanel(_bookPanel, tap);
    }

    public void OptionClickPanelBtn(int num)
    {
        ShowPanel(_optionPanel, num);
    }

    void ShowPanel(GameObject[] panels, int num)
    {
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].SetActive(i == num);
        }
    }
}
