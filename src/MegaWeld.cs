/*
 * Declares two preset lists whose Custom entry sits at 4 in MegaMeltMat but at 0 in
 * MegaRubberType.
 */
using UnityEngine;

public enum MegaMeltMat
{
	Ice,
	Glass,
	Jelly,
	Plastic,
	Custom
}

public enum MegaRubberType
{
	Custom,
	SoftRubber,
	HardRubber,
	Jelly,
	SoftLatex
}
