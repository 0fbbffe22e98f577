/// <summary>
/// Sets weapon-state bonus slot 1 to ten per level and flags an artifact active for positive
/// levels, except when _saveNum is 3.
/// </summary>
public class Artifact_04 : Artifact_03
{
    public PlayerWpState _playerWpState;

    protected override void Upgrade(bool load)
    {
        if(_saveNum != 3 && _curLevel > 0) _playerWpState._artifact = true;
        _playerWpState._artifactBonus[1] = _curLevel * 10;
        if(!load) _playerWpState.TotalValue();
    }
}
