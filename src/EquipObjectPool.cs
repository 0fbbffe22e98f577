/*
 * Reuses equipment objects from per-prefab lists of inactive instances instead of creating new
 * ones. Awake makes the first pool the shared current instance and prebuilds every list under
 * containerObject. GetObject and PoolObject find a prefab by name alone, so an object's name must
 * stay equal to its prefab's for it to be pooled again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipObjectPool : MonoBehaviour
{
    private void Awake()
    {
        // A later pool destroys its own GameObject, leaving the first one as current.
        if (EquipObjectPool.current == null)
        {
            EquipObjectPool.current = this;
        }
        else
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
        this.pooledObjects = new List<GameObject>[this.prefabs.Length];
        int i = 0;
        foreach (GameObject prefab in this.prefabs)
        {
            this.pooledObjects[i] = new List<GameObject>();
            // amountToBuffer is matched by index; prefabs past its end use defaultBufferAmount,
            // e.g. 3 entries for 5 prefabs leaves the last two at 10.
            int amount = (i >= this.amountToBuffer.Length) ? this.defaultBufferAmount : this.amountToBuffer[i];
            for (int j = 0; j < amount; j++)
            {
                GameObject instance = UnityEngine.Object.Instantiate<GameObject>(prefab);
                instance.name = prefab.name;
                this.PoolObject(instance);
            }
            i++;
        }
    }

    public GameObject GetObject(GameObject objectType)
    {
        for (int i = 0; i < this.prefabs.Length; i++)
        {
            if (this.prefabs[i].name.Equals(objectType.name))
            {
                if (this.pooledObjects[i].Count > 0)
                {
                    // Handed out unparented and still inactive; the caller positions and activates
                    // it.
                    GameObject result = this.pooledObjects[i][0];
                    this.pooledObjects[i].RemoveAt(0);
                    result.transform.parent = null;
                    return result;
                }
                // With an empty list and growth off, the loop ends and null is returned.
                if (!this.canGrow)
                {
                    break;
                }
                GameObject instance = UnityEngine.Object.Instantiate<GameObject>(this.prefabs[i]);
                instance.name = this.prefabs[i].name;
                return instance;
            }
        }
        return null;
    }

    public void PoolObject(GameObject obj)
    {
        int k = 0;
        while (k < this.prefabs.Length)
        {
            // An object whose name matches no prefab is left as it is.
            if (this.prefabs[k].name.Equals(obj.name))
            {
                obj.SetActive(false);
                obj.transform.parent = this.containerObject.transform;
                this.pooledObjects[k].Add(obj);
                return;
            }
            k++;
        }
    }

    public static EquipObjectPool current;

    public GameObject[] prefabs;

    public List<GameObject>[] pooledObjects;

    public int[] amountToBuffer;

    public int defaultBufferAmount = 10;

    public GameObject containerObject;

    public bool canGrow = true;
}
