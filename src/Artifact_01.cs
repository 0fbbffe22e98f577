/// <summary>
/// Sets weapon-state bonus slot 1 to level × _calculNumFloat and recomputes totals only outside
/// loads.
/// </summary>
public class Artifact_01 : Artifact_00
{
    public PlayerWpState _playerWpState;

    protected override void Upgrade(bool load)
    {
        _playerWpState._artifactBonus[1] = _curLevel * _calculNumFloat;
        if (!load) _playerWpState.TotalValue();
    }
}
