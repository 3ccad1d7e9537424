using System;using UnityEngine;using System.Collections;
// 创建时间 2012-12-04
// 分数获取类型 
public enum GCCollectionType
{
	/// <summary>
	/// FRIENDS is 0 and is the default, even though it is listed second.
	/// </summary>
	GLOBAL    = 1 ,	                       // 全服务器
	FRIENDS   = 0 ,	                               // 好友
}
