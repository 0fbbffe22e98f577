/// <summary>
/// Like its base, but writes bonus slot 2 and sets the flag for any positive level.
/// </summary>
public class Artifact_05 : Artifact_04
{
    protected override void Upgrade(bool load)
    {
        if (_curLevel > 0) _playerWpState._artifact = true;
        _playerWpState._artifactBonus[2] = _curLevel * 10;
        if (!load) _playerWpState.TotalValue();
    }
}
