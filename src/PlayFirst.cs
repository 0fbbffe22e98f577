using UnityEngine;

/// <summary>
/// Tutorial scene only: the tutorial ends when the first tier-2 weapon is made.
/// </summary>
public class PlayFirst : MonoBehaviour
{
    public Load _load;

    /// <summary>
    /// ScPro 3 makes the intro open Play from now on.
    /// </summary>
    public void MakeWeaponFinish()
    {
        ES2.Save(3, "Save.txt?tag=ScPro");
        _load.LoadStart("Play");
    }
}
