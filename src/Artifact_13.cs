/// <summary>
/// Critical rate slot 1 uses the integer _calculNum per level, while the display uses the float
/// step.
/// </summary>
public class Artifact_13 : Artifact_00
{
    protected override void Upgrade(bool load)
    {
        _playerState._criticalRate[1] = _curLevel * _calculNum;
    }
}
