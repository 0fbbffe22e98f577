/// <summary>
/// Sets weapon-state bonus slot 0 to ten per level and never touches the artifact flag.
/// </summary>
public class Artifact_06 : Artifact_04
{
    protected override void Upgrade(bool load)
    {
        _playerWpState._artifactBonus[0] = 10 * _curLevel;
        if (!load) _playerWpState.TotalValue();
    }
}
