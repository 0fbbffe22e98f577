/// <summary>
/// Lightning rate is 50 plus the level, so level 7 gives 57.
/// </summary>
public class Artifact_17 : Artifact_00
{
    protected override void Upgrade(bool load)
    {
        _playerState._lightningRate = 50 + _curLevel;
    }
}
