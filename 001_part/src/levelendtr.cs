/*
 * Declares Levelendtr, an empty component with no fields or methods, so attaching it adds no
 * behavior.
 */
using UnityEngine;

[System.Serializable]
public class Levelendtr : MonoBehaviour {
}
