/*
 * Names four colour channels, and a bit-flag set of mesh data parts.
 */
using UnityEngine;

public enum MegaChannel
{
	Red,
	Green,
	Blue,
	Alpha
}

public enum MegaModChannel
{
	None = 0,
	Verts = 1<<0,
	UV	  = 1<<1,
	UV1   = 1<<2,
	UV2   = 1<<3,
	Normals = 1<<4,
	Tris	= 1<<5,
	Col		= 1<<6,
	Selection = 1<<7,
	/// <summary>
	/// All sets the low 15 bits, 32767, covering the eight defined flags plus seven unused bits
	/// above them.
	/// </summary>
	All		= (1 << 15) - 1
}
