/// <summary>
/// Bonus-star slot 1 of _equipStar equals the level, with no recalculation call.
/// </summary>
public class Artifact_15 : Artifact_00
{
    public EquipStar _equipStar;

    protected override void Upgrade(bool load)
    {
        _equipStar._bonusStar[1] = _curLevel;
    }
}
