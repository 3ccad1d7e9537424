/*
 * Numbers four sound choices from 1 to 4, with 0 as the uninitialized member.
 */
using System;using UnityEngine;using System.Collections;
public enum HuMenSoundEnum
{
	未初始化 =0 ,
	nanyi = 1,
	naner = 2,
	nvyi = 3,
	nver = 4,
}
