/*
 * Creates one copy of the prefab at this object's position, unrotated, when the component starts.
 */
using System;
using UnityEngine;

#pragma warning disable 1591

[Serializable]
public class PlayerSpawnPoint : MonoBehaviour
{
    public UnityEngine.Transform prefab;

    public virtual void Start()
    {
        UnityEngine.Object.Instantiate(prefab, this.transform.position, Quaternion.identity);
    }
}
