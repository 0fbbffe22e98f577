using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pets by tier, highest first, in the same order as FieldPetSort sorts the field.
/// </summary>
class UpPetSort : IComparer<GameObject>
{
    int IComparer<GameObject>.Compare(GameObject objA, GameObject objB)
    {
        int x = objA.GetComponent<Pet>()._tearLevel;
        int y = objB.GetComponent<Pet>()._tearLevel;
        return -1 * x.CompareTo(y);
    }
}
