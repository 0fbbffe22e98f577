using UnityEngine;

/// <summary>
/// Sits on the scene root and hands the managers to the objects under it.
/// </summary>
public class ParentComponent : MonoBehaviour
{
    public GameManager _gameManager;
    public PlayerState _playerState;
    public PopUpManager _popUpManager;
    public SoundManager _soundManager;
    public StageManager _stageManager;
    public OptionManager _optionManager;
    public Generator _generator;
    public EquipStar _equipStar;
    public EquipWeapon[] _equips;
    public WeaponBook[] _weaponBook;
}
