/// <summary>
/// When the countdown ends, ends the ad buff through _callBack instead of auto-making, and does not
/// reset the timer.
/// </summary>
public class BuffOnOff : AutoMakeOnOff
{
    public Ad_MakeDouble _callBack;

    protected override void AutoStart()
    {
        _callBack.AdBuffEnd();
    }
}
