/// <summary>
/// Runs the same countdown, but when it ends it resets the timer and triggers auto-combine for the
/// current tab.
/// </summary>
public class AutoCombineOnOff : AutoMakeOnOff
{
    protected override void AutoStart()
    {
        _remainTime = _delayTime;
        _gameManager.AutoCombineButton(_gameManager._curTap);
    }
}
