/// <summary>
/// Sets crazy-mode time to 15 plus the level, so level 4 gives 19.
/// </summary>
public class Artifact_02 : Artifact_00
{
    protected override void Upgrade(bool load)
    {
        _playerState._crazyModeTime = 15f + _curLevel;
    }
}
