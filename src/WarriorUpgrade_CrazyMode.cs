using UnityEngine;

namespace WARRING
{
    /// <summary>
    /// Declared only: SkillOnOff holds a field of this type that nothing uses.
    /// </summary>
    public class WarriorUpgrade_CrazyMode : MonoBehaviour
    {
    }
}
