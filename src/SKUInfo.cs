/*
 * Holds one store product's fields as strings and turns them into JSON with Unity's JsonUtility
 * through SaveToString.
 */
using UnityEngine;

[System.Serializable]
public class SKUInfo
{
    public string productId;
    public string type;
    public string price;
    public string price_amount_micros;
    public string price_currency_code;
    public string title;
    public string description;

    public string SaveToString()
    {
        return JsonUtility.ToJson(this);
    }
}
