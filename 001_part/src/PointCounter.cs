/*
 * Empty component with no fields or behavior beyond what MonoBehaviour provides.
 */
using System;
using UnityEngine;

#pragma warning disable 1591

[Serializable]
public class PointCounter : MonoBehaviour
{
}
