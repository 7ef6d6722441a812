/*
 * Declares an empty serializable MonoBehaviour with no fields or methods.
 */
using System;

using UnityEngine;

[System.Serializable]
public class RequesterLanguage : MonoBehaviour
{
}
