using UnityEngine;

/// <summary>
/// Formats balances and prices: below 1000 the whole number, above it two decimals and one unit
/// letter per thousand, e.g. 1500 gives "1.50A" and 2345678 gives "2.34B".
/// </summary>
public class BigNumber : MonoBehaviour
{
    public string ChangeBigNumber(double value)
    {
        if (value < 1000)
        {
            return System.Math.Floor(value).ToString();
        }
        int unit = 0;
        // The letters stop at Z, which is 1000 to the 26th.
        while (value >= 1000 && unit < 26)
        {
            value /= 1000;
            unit++;
        }
        // The small addend keeps e.g. 4600 (4.6 in binary is 4.5999...) from showing "4.59A".
        return (System.Math.Floor(value * 100 + 1e-9) / 100).ToString("F2") + (char)('A' + unit - 1);
    }
}
