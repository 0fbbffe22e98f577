using UnityEngine;

/// <summary>
/// A monster's health; Generator fills it at the spawn and PlayerState.HitMonster lowers it.
/// </summary>
public class MonsterDamage : MonoBehaviour
{
    public double _maxHp;
    public double _curHp;
}
