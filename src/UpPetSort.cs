using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pets by tier, highest first, in the same order as FieldPetSort sorts the field.
/// </summary>
class UpPetSort : IComparer<GameObject>
{
    int IComparer<GameObject>.Compare(GameObject _objA, GameObject _objB)
    {
        int x = _objA.GetComponent<Pet>()._tearLevel;
        int y = _objB.GetComponent<Pet>()._tearLevel;
        return -1 * x.CompareTo(y);
    }
}
