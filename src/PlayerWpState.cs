using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Power of one equipment type: the pieces on its field, raised by the stage bonus and the three
/// artifact bonuses (all percentages). The warrior's attack is the sum of the four totals.
/// </summary>
public class PlayerWpState : MonoBehaviour
{
    private GameManager _gameManager;
    private Generator _generator;
    private BigNumber _bigNumber;
    private EquipWeapon _equip;
    public Text _totalText;
    public float[] _artifactBonus;
    public bool _artifact;
    public double _totalValue;

    private void Awake()
    {
        _gameManager = transform.parent.GetComponent<ParentComponent>()._gameManager;
        _generator = transform.parent.GetComponent<ParentComponent>()._generator;
        _bigNumber = transform.root.GetComponent<BigNumber>();
        _equip = GetComponent<EquipWeapon>();
    }

    /// <summary>
    /// Stars (tier 0) never count, and tier-1 pieces only while _artifact is set.
    /// </summary>
    public void TotalValue()
    {
        double power = 0;
        foreach (Transform equipTr in _gameManager._tapForder[_equip._type].transform)
        {
            if (!equipTr.CompareTag("ObjPool"))
            {
                MouseEventEquip equip = equipTr.GetComponent<MouseEventEquip>();
                if (equip._tearLevel > 1 || (_artifact && equip._tearLevel == 1))
                {
                    power += equip._power;
                }
            }
        }
        _totalValue = power * (1 + (_generator._stageBonus + _artifactBonus[0] + _artifactBonus[1] + _artifactBonus[2]) / 100);
        _totalText.text = _bigNumber.ChangeBigNumber(_totalValue);
    }

    public void RootValue()
    {
        TotalValue();
    }
}
