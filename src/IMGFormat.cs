/*
 * Names the two image formats, Tga as 0 and Jpg as 1.
 */
using System;using UnityEngine;using System.Collections;
// 图片格式
public enum IMGFormat
{
	Tga = 0,
	Jpg = 1,
}
