/*
 * Draws the top bar on each pass and owns the settings form and drop-down menu it opens. While
 * GlobalClass.IsCircleBaoMing is true, the menu and screenshot buttons appear as labels and cannot
 * be clicked. A mouse-up outside both the list and the menu button hides the list.
 */
using System;
using UnityEngine;

public class ToolBar
{
	/**
	 * 游戏LOGO展示位置
	 */
	private Rect logoPosition;
	private Rect menuBtnPosition;
	private Rect screenCaptorBtnPosition;//截图按钮
	private MenuList menuList;
	public SettingForm settingForm;
	private string screenCaptorPhotoFilePath;
	
	public ToolBar ()
	{
		logoPosition=new Rect(10,0,48,48);
		menuBtnPosition=new Rect(914,10,56,21);
		screenCaptorBtnPosition=new Rect(972f,10f,23f,21f);
		settingForm=new SettingForm(new Rect(267,199,491,371),SettingFormState.HIDE_FORM);
		// Built after settingForm because the menu list is given that form.
		menuList=new MenuList(MenuListState.HIDE_MENULIST,new Rect(914,30,103,129),this.settingForm);
		screenCaptorPhotoFilePath=String.Empty;
    }
	
    public void show()
    {
		if(!GlobalClass.IsCircleBaoMing )
		{
			//菜单按钮
			if(GUI.Button(menuBtnPosition,String.Empty,"bt_menu"))
			{
				menuList.changState();
			}
			//截图
			if(GUI.Button(screenCaptorBtnPosition,String.Empty,"bt_captureScreen"))
			{
				screenCaptorPhotoFilePath=ScreenCaptor.captureScreenShot();
			}
		}
		else
		{
			GUI.Label(menuBtnPosition,String.Empty,"bt_menu");
			GUI.Label(screenCaptorBtnPosition,String.Empty,"bt_captureScreen");
		}
		if(Event.current.type==EventType.MouseUp)
		{
			if(!menuList.Position.Contains(Event.current.mousePosition))
			{
				if(!menuBtnPosition.Contains(Event.current.mousePosition))
				{
					// The menu button is excluded so the click that toggles the list is not undone
					// in the same event.
					menuList.DisplayState=MenuListState.HIDE_MENULIST;
				}
			}
		}
		this.menuList.show();
		settingForm.show();
	}
}
