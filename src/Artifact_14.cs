/// <summary>
/// Double-attack rate equals the level, and the display still comes from the float formula.
/// </summary>
public class Artifact_14 : Artifact_00
{
    protected override void Upgrade(bool load)
    {
        _playerState._doubleAttackRate = _curLevel;
    }
}
