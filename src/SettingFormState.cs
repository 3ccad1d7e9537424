using System;using UnityEngine;using System.Collections;
// 创建时间 2012-12-11
// 设置界面状态
public enum SettingFormState
{
	/// <summary>
	/// SHOW_FORM is 0 and is the default.
	/// </summary>
	SHOW_FORM,                // 界面已经显示
	HIDE_FORM,                // 界面已经隐藏
}
