/*
 * Indexes leaderboard time ranges, running from TODAY at 0 up to ALL_TIME at 2.
 */
using System;using UnityEngine;using System.Collections;
// 创建时间 2012-12-04
// 排行榜时间索引
public enum GCBoardTimeSpan
{
	ALL_TIME    = 2 ,
	WEEK  = 1 ,
	TODAY = 0 ,
}
