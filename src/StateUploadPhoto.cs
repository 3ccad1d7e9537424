/*
 * Draws the photo-source choice screen: a back button that switches StateSelector to
 * SettingFuncState, a background cached from the skin's portrait style, and buttons for local and
 * webcam upload.
 */
using System;
using UnityEngine;

/**
 * 选择上传照片类型
 */
public class StateUploadPhoto:IState
{
	/**
	 * 状态选择器
	 */
	private StateSelector stateSelector;
	/**
	 * 头像发布（上传自己头像）背景图
	 */
	private Texture background;
	
	public StateUploadPhoto(StateSelector stateSelector)
	{
		this.stateSelector=stateSelector;
	}
	
	public void show()
	{
		//返回按钮
		if(GUI.Button(new Rect(54,55,72,22),String.Empty))
		{
			stateSelector.CurrectState=stateSelector.SettingFuncState;
		}
		//背景图
		if(background==null)
		{
			background=GUI.skin.GetStyle("portrait").normal.background;
		}
		GUI.DrawTexture(new Rect(25,90,440,215),background);
		//从本地上传按钮
		if(GUI.Button(new Rect(209,272,105,37),String.Empty,"bt_submitFromLocal"))
		{
		
		}
		//从摄像头按钮
		if(GUI.Button(new Rect(323,272,105,37),String.Empty,"bt_submitFromWebcam"))
		{
		
		}
	}
	
	/// <summary>
	/// Holds nothing between visits, so there is nothing to reset.
	/// </summary>
	public void closed()
	{
		
	}
}
