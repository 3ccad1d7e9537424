/*
 * Selects Red, Green, Blue or Alpha as 0 to 3, with None last at 4, so a default value selects
 * Red.
 */
using UnityEngine;

public enum MegaWeightChannel
{
	Red,
	Green,
	Blue,
	Alpha,
	None,
}
