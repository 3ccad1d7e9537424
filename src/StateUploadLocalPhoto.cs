/*
 * Draws the local-photo step of SettingForm on each GUI pass. The back button resets the form and
 * switches StateSelector to SettingFuncState. While filePath names an existing file, the path is
 * handed to the form and the whole file is read into settingForm.Photo. Files over 2,000,000 bytes
 * are rejected when the browse button is pressed, and closed clears the path.
 */
using System;
using System.IO;
using UnityEngine;

/**
 * 上传系统头像
 */
public class StateUploadLocalPhoto:IState
{
	/**
	 * 状态选择器
	 */
	private StateSelector stateSelector;
	/**
	 * 背景图
	 */
	private Texture background;
	private String filePath;
	private SettingForm settingForm;
	private ToolTip toolTip;
	
	public StateUploadLocalPhoto(StateSelector stateSelector,SettingForm settingForm)
	{
		this.stateSelector=stateSelector;
		this.settingForm=settingForm;
		filePath=String.Empty;
		toolTip=new ToolTip(new Rect(settingForm.Position.width/2-100,settingForm.Position.height/2,300,50));
	}
	
	public void show()
	{
		//返回按钮
		if(GUI.Button(new Rect(54,55,72,22),String.Empty))
		{
			settingForm.Reset(true);
			stateSelector.CurrectState=stateSelector.SettingFuncState;
		}
		//背景图
		if(background==null)
		{
			// Looked up from the active skin once, then cached.
			background=GUI.skin.GetStyle("bg_submitLocalPhoto").normal.background;
		}
		GUI.DrawTexture(new Rect(45,90,346,173),background);
		//浏览本地图片按钮
		if(GUI.Button(new Rect(386,185,68,27),String.Empty,"bt_browseLocal"))
		{
			if(File.Exists(filePath))
			{
				FileInfo file=new FileInfo(filePath);
				if(file.Length>2000000)
				{
					filePath=String.Empty;
					toolTip.ShowMessage("头像照片不能大于2M",3,Color.red);
				}
			}
		}
		// Runs on every pass, so the file is read again each frame while the path is set.
		if(File.Exists(filePath))
		{
			settingForm.ImageFilePath=filePath;
			GUI.Label(new Rect(60,186,325,25),filePath);
			try
			{
				using(FileStream fs=File.Open(filePath,FileMode.Open))
				{
					int n=(int)fs.Length;
					settingForm.Photo=new Byte[n];
					fs.Read(settingForm.Photo,0,n);
					fs.Close();
				}
			}
			catch(Exception e)
			{
				Common.Log(e.Message);
			}
		}
		
		//下一步
		if(GUI.Button(new Rect(215,270,72,28),String.Empty,"bt_next"))
		{
		
		}
		toolTip.showTip();
	}
	
	public void closed()
	{
		filePath=String.Empty;
	}
}
