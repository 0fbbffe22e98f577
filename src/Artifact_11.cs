/// <summary>
/// Sets coin-rate slot 1 to _calculNum per level and recalculates monster coins unless loading.
/// </summary>
public class Artifact_11 : Artifact_03
{
    protected override void Upgrade(bool load)
    {
        _gameManager._getCoinRate[1] = _calculNum * _curLevel;
        if(!load) _generator.MonsterCoinCalculate();
    }
}
