using UnityEngine;

/// <summary>
/// Tutorial scene only: the tutorial ends when the first tier-2 weapon is made.
/// </summary>
public class PlayFirst : MonoBehaviour
{
    public Load _load;
    public SaveLoadData _saveLoadData;

    /// <summary>
    /// ScPro 3 makes the intro open Play from now on; the field is saved for Play to go on from.
    /// </summary>
    public void MakeWeaponFinish()
    {
        ES2.Save(3, "Save.txt?tag=ScPro");
        _saveLoadData.EndTimeSave();
        _load.LoadStart("Play");
    }
}
