/// <summary>
/// Writes the level into move-speed rate slot 1 and recalculates speed except during loads.
/// </summary>
public class Artifact_12 : Artifact_03
{
    protected override void Upgrade(bool load)
    {
        _playerState._moveSpeedRate[1] = _curLevel;
        if(!load) _playerState.MoveSpeedCalculate();
    }
}
