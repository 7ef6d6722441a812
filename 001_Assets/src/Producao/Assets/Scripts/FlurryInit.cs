/*
 * Holds per-platform key strings set in the inspector and has no behavior of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class FlurryInit : MonoBehaviour
{
	public string ios_Key = string.Empty;
	public string android_Key = string.Empty;
}
