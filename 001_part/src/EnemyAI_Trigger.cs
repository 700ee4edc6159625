/*
 * Forwards any trigger entry to the parent's ActivateAI through SendMessage, waking the parent
 * enemy.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyAI_Trigger : MonoBehaviour
{
    private Transform ParentObject;
    
    public void Awake()
    {
        ParentObject = gameObject.transform.parent;
    }
    
    public void OnTriggerEnter()
    {
        ParentObject.SendMessage("ActivateAI");
    }
}
