/*
 * Collects small option enums for axes, falloff, repeat mode, normals and mesh shapes; each is
 * numbered from 0 in declaration order, so its first member is the default.
 */
using UnityEngine;

public enum MegaAxis
{
	X,
	Y,
	Z
}

public enum MegaFallOff
{
	Gauss,
	Linear,
	Point
}

public enum MegaEffectAxis
{
	X,
	Y,
	XY
}

public enum MegaNormType
{
	Normals,
	Vertices,
	Average
}

public enum MegaRepeatMode
{
	Loop,
	Clamp,
	PingPong
}

public enum MeshShapeType
{
	Fill,
	Tube,
	Line,
	Lathe
}

public enum MegaNormalMethod
{
	Unity,
	Mega
}

public enum MegaBlendAnimMode
{
	Replace,
	Additive
}
