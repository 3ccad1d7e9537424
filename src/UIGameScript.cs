/*
 * Numbers in-game actions from GameBegin at 1 to FangQiAction at 9, leaving 0 as an unnamed
 * default.
 */
using UnityEngine;
using System.Collections;public enum GameEventName
{
	GameBegin				= 1,
	BuHuaAction         = 2 ,
	ChuPaiAction         = 3,
	ChiPaiAction         = 4 ,
	PengPaiAction          = 5,
	GangPaiAction          = 6 ,
	HuPaiAction            = 7,
	TingAction           =8,
	FangQiAction          =9,
	
}
