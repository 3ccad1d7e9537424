/*
 * Draws a window through GUI.Window and makes it behave modally. Every overload stores the
 * caller's window function in one static slot and passes ShowWin instead. ShowWin clears any hot
 * control held outside the window, runs the stored function, then focuses the window and brings it
 * to the front. Because the slot is shared, ShowWin always runs the function stored by the most
 * recent call.
 */
using UnityEngine;
using System;

/**
 * 弹出窗问题处理
 */
public class ModalDialog
{
	private static GUI.WindowFunction winFun;
	private static int min, max;
	private static bool isOpen;
	
	/**
	 * 设置弹出框
	 * return :Rect 弹出框
	 * rects:框的dimensions(width-height)
	 * guiContent:由文本，图像和用于工具提示的字符串组成的模版
	 * windowFun:模块的显示内容
	 */
	public static Rect ShowModalDialog(Rect rects, GUIContent guiContent, GUI.WindowFunction windowFun)
	{
		winFun = windowFun;
		///如果设置id ，弹出窗首次生成时位置一样，容易重叠
		return GUI.Window(GUIUtility.GetControlID(FocusType.Passive), rects, ShowWin, guiContent);
	}
	
	public static Rect ShowModalDialog(Rect rects, string text, GUI.WindowFunction windowFun)
	{
		winFun = windowFun;
		return GUI.Window(GUIUtility.GetControlID(FocusType.Passive), rects, ShowWin, text);
	}
	
	public static Rect ShowModalDialog(Rect rects, Texture image, GUI.WindowFunction windowFun)
	{
		winFun = windowFun;
		return GUI.Window(GUIUtility.GetControlID(FocusType.Passive), rects, ShowWin, image);
	}
	
	public static Rect ShowModalDialog(Rect rects, GUIContent guiContent, GUIStyle guiStyle, GUI.WindowFunction windowFun)
	{
		winFun = windowFun;
		return GUI.Window(GUIUtility.GetControlID(FocusType.Passive), rects, ShowWin, guiContent, guiStyle);
	}
	
	public static Rect ShowModalDialog(Rect rects, string text, GUIStyle guiStyle, GUI.WindowFunction windowFun)
	{
		winFun = windowFun;
		return GUI.Window(GUIUtility.GetControlID(FocusType.Passive), rects, ShowWin, text, guiStyle);
	}
	
	public static Rect ShowModalDialog(Rect rects, Texture image, GUIStyle guiStyle, GUI.WindowFunction windowFun)
	{
		winFun = windowFun;
		return GUI.Window(GUIUtility.GetControlID(FocusType.Passive), rects, ShowWin, image, guiStyle);
	}
	
	private static void ShowWin(int id)
	{
		GUI.depth = 0;
	    min = GUIUtility.GetControlID(FocusType.Native);
        // Control ids taken before this window's contents are lower than min, so such a hot
        // control is released and cannot keep the mouse while the dialog is shown.
        if (GUIUtility.hotControl < min)
        {
            SetHotControl(0);
        }
        winFun(id);
        max = GUIUtility.GetControlID(FocusType.Native);
        GUI.FocusWindow(id);
        GUI.BringWindowToFront(id);
	}
	
	private static void SetHotControl(int id)
	{
		Rect rect=new Rect(0,0,Screen.width,Screen.height);
		// The hot control is cleared only when the mouse lies inside the screen rect.
		if(rect.Contains(GUIUtility.GUIToScreenPoint(Event.current.mousePosition)))
		{
			GUIUtility.hotControl=id;
		}
	}
	
	/// <summary>
	/// An instance property over a static field, so every instance reads and writes the same value.
	/// </summary>
	public bool IsOpen
	{
		get { return isOpen; }
		set { isOpen = value; }
	}	
	
}
