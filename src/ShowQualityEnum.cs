using System;using UnityEngine;
//创建时间 2012-12-11
public enum ShowQualityEnum : int
{
    /// <summary>
    /// Ordered from lowest to highest, so a larger value means higher quality.
    /// </summary>
    Simple,//等级最低
    Good,
    Fantastic,//最高级
}
