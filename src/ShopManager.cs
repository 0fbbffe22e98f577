/*
 * Buys a store product and, only when Store.Buy reports success, credits its diamonds, refreshes
 * the diamond counter, saves the new total and recolors the prices. A failed purchase changes
 * nothing and shows the failure popup instead.
 */
using UnityEngine;

/// <summary>
/// In-app purchases: product num buys _productDia[num] diamonds.
/// </summary>
public class ShopManager : MonoBehaviour
{
    private string _saveFileName = "Save.txt?tag=";
    private GameManager _gameManager;
    private PopUpManager _popUpManager;
    private BigNumber _bigNumber;
    private CheckPriceColor _checkPriceColor;
    public string[] _productId;
    public double[] _productDia;

    private void Awake()
    {
        _gameManager = transform.root.GetComponent<ParentComponent>()._gameManager;
        _popUpManager = transform.root.GetComponent<ParentComponent>()._popUpManager;
        _bigNumber = transform.root.GetComponent<BigNumber>();
        _checkPriceColor = transform.root.GetComponent<CheckPriceColor>();
    }

    public void ClickBuyBtn(int num)
    {
        // num indexes both arrays, so _productId[num] and _productDia[num] must describe the same
        // product.
        if (Store.Buy(_productId[num]))
        {
            _gameManager._diamond += _productDia[num];
            _gameManager._diamondText.text = _bigNumber.ChangeBigNumber(_gameManager._diamond);
            // The total is written at once under the Dia tag, so a purchase outlasts a restart.
            ES2.Save(_gameManager._diamond, _saveFileName + "Dia");
            // Affordability depends on diamonds, so the price colors are checked again.
            _checkPriceColor.CheckColor(_checkPriceColor._buyColor, _checkPriceColor._notBuyColor);
        }
        else
            _popUpManager.FailPopUp(1);
    }
}
