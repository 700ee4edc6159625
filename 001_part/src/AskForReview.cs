/*
 * Declares an empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;
using System;

[Serializable]
public class AskForReview : MonoBehaviour 
{
}
