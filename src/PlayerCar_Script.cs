using System;
using UnityEngine;

/// <summary>
/// The car's values that the other scripts share. The car's driving is not in this code.
/// </summary>
[Serializable]
public class PlayerCar_Script : MonoBehaviour
{
	// The package bar: 500 when full, and under 250 once half the package is lost.
	[NonSerialized]
	public static float packageBarWidth;
	// The hurdle share of the level's performance, 25 at level start.
	[NonSerialized]
	public static int countHurdleCollision;
	[NonSerialized]
	public static bool disableControls;
}
