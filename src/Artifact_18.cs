/// <summary>
/// Artifact speed is level × _calculNumFloat, and MakeSpeedCalculate runs only outside loads.
/// </summary>
public class Artifact_18 : Artifact_00
{
    protected override void Upgrade(bool load)
    {
        _gameManager._artifactSpeed = _curLevel * _calculNumFloat;
        if (!load) _gameManager.MakeSpeedCalculate();
    }
}
