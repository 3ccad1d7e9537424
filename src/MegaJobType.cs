using UnityEngine;

public enum MegaJobType
{
	/// <summary>
	/// Modifier is 0, so default(MegaJobType) is Modifier.
	/// </summary>
	Modifier,			// The job is a modifier, NOT a normal type of job.
	FaceNormalCalc,		// Cacluclate face normals
	VertexNormalCalc,
	FaceTangentCalc,
	VertexTangentCalc,
}
