/// <summary>
/// Sets the generator's artifact bonus to level × _calculNumFloat, so step 0.1 at level 5 gives
/// 0.5.
/// </summary>
public class Artifact_09 : Artifact_00
{
    protected override void Upgrade(bool load)
    {
        _generator._artifactBonus = _curLevel * _calculNumFloat;
    }
}
