using UnityEngine;

/// <summary>
/// Assigning this struct copies Offset. mod and go still refer to the same objects.
/// </summary>
public struct MegaModContext
{
	public MegaBox3	bbox;		// Original mesh local bounding box
	public Vector3	Offset;		// Offset of mesh in local space
	public MegaModifiers mod;	// modifier
	public GameObject go;		// game object that is being modded
}
