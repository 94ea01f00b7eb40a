/*
 * Holds only the static flag forceLogout, which every instance shares.
 */
using System;
using UnityEngine;

[AddComponentMenu("Evvivan/Evvivan Login")]
[Serializable]
public class EvvivanLogin : MonoBehaviour {

	public static bool forceLogout = false;
}
