/// <summary>
/// Writes the level into attack-speed rate slot 1 and recalculates speed except during loads.
/// </summary>
public class Artifact_10 : Artifact_03
{
    protected override void Upgrade(bool load)
    {
        _playerState._attackSpeedRate[1] = _curLevel;
        if(!load) _playerState.AttackSpeedCalculate();
    }
}
