/// <summary>
/// Anvil skill time is 60 seconds plus 2.4 per level, so level 5 gives 72.
/// </summary>
public class Artifact_19 : Artifact_00
{
    protected override void Upgrade(bool load)
    {
        _gameManager._anvilSkillTime = 60f + 2.4f * _curLevel;
    }
}
