/*
 * Switches a skill button between ready and cooldown. AutoStart, an override of the base hook,
 * zeroes the remaining time, shows the alert, enables the skill button and restores full opacity.
 * AutoClick sets a shortened remaining time and reverses each of those steps.
 */
using UnityEngine;
using WARRING;
using UnityEngine.UI;


public class SkillOnOff : AutoMakeOnOff
{
    public PlayerState _playerState;
    public WarriorUpgrade_CrazyMode _crazyMode;

    public GameObject _alram;
    public Button _skillBtn;

    public Button _aniBtn;
    Image _btnImage;

    public int _skillNum;

    Color _oriColor = new Color(1,1,1,1);
    Color _disColor = new Color(1,1,1,0.5f);
    void Awake()
    {
         // Both state methods recolor this cached Image.
         _btnImage = _aniBtn.GetComponent<Image>();
    }

    protected override void AutoStart()
    {
        _remainTime = 0;

         _alram.SetActive(true);

        _timerCountText.text = "开始";

        _skillBtn.enabled = true;

        _aniBtn.enabled = false;

        _btnImage.color = _oriColor;
    }

    public void AutoClick()
    {
            // Skill 0 subtracts the player's crazy-mode time and skill 1 subtracts 60. For
            // example, a delay of 100 on skill 1 leaves 40.
            if(_skillNum.Equals(0))
            {
                _remainTime = _delayTime - _playerState._crazyModeTime;               
            }
            else if(_skillNum.Equals(1))
            {               
                _remainTime = _delayTime -60;
            }
            else
            {
                _remainTime = _delayTime;
            }
            // A reduction larger than the delay clamps to 0. For example, a delay of 50 on skill 1
            // gives -10, which becomes 0.
            if(_remainTime < 0)
                _remainTime = 0;


            _alram.SetActive(false);

            _skillBtn.enabled = false;

            _aniBtn.enabled = true;

            _btnImage.color = _disColor;
    }

}
