/*
 * Reads activity entries from an XML file into an id-to-URL dictionary at construction, also
 * keeping the hall and quit ad URLs in static fields. Show then draws one activity button with
 * immediate-mode GUI, or a plain label when no entries were read. A click opens the entry's URL,
 * or, when that URL is empty, opens the hall's shop and hides the button.
 */
using System;
using System.Xml;
using UnityEngine;
using System.Collections.Generic;

public class Activitys
{
	
	private Hall Main = null;
	private bool bShow = false;
	
	private Dictionary<int, string> ActivityDic;
	private int ImageId = 0;
	
	public static string HallAd_Url;
	public static string QuitAd_Url;

	private Rect windowRectAD;
	
	public Activitys(Hall main)
	{
		this.Main = main;
		this.bShow = true;
		windowRectAD = new Rect(0f, 0f, 1024f, 768f);
		ActivityDic = LoadGameActivity();
		ImageId = 0;
	}

	public void Show()
	{
		if (GlobalClass.IsReconnect)
		{
            return;
		}
		if (!bShow)
		{
			return;
		}        

		GUIStyle style1 = new GUIStyle();
		GUIStyle style2 = new GUIStyle();
		
		style1.normal.background = (Resources.Load("Login/images/Ads/activity_1") as Texture2D);		
		style1.hover.background = (Resources.Load("Login/images/Ads/activity_2") as Texture2D);
        style1.active.background = (Resources.Load("Login/images/Ads/activity_3") as Texture2D);

		style2.normal.background = (Resources.Load("Login/images/Ads/activity_4") as Texture2D);
		
		if (ActivityDic.Count > 0)
        {
            if (GUI.Button(new Rect(816f, 10f, 97f, 22f), string.Empty, style1))
			{
				// ImageId is only ever 0, so the entry with id 0 is the one used.
				string serverUrl = ActivityDic[ImageId];
				if (string.IsNullOrEmpty(serverUrl))
				{
					Main.ClickShop(1);
					// Nothing in this class sets bShow back to true, so the button stays hidden
					// for this instance.
					bShow = false;
				}
				else
				{
					Application.OpenURL(serverUrl);
				}                
			}
		}
		else
        {
            GUI.Label(new Rect(816f, 10f, 97f, 22f), string.Empty, style2);
		}
		
	}
	
	
	
	/// <summary>
	/// 执行活动XML文件，返回游戏活动字典,
	/// </summary>
	/// <returns></returns>
	private Dictionary<int, string> LoadGameActivity()
	{
		XmlDocument _XmlDocument = new XmlDocument();
		// With no resolver, external resources such as DTDs are not fetched while loading.
		_XmlDocument.XmlResolver = null;
		Dictionary<int, string> dic = new Dictionary <int ,string > ();
		try
		{
			_XmlDocument.Load(ConfigConstant.GAMEACTIVITY_PATH);
			foreach (XmlNode root in _XmlDocument.DocumentElement)
			{
				// HallAd and QuitAd elements supply only their text; every other element must
				// carry id and url attributes.
				if (root.Name.Equals("HallAd"))
				{
					HallAd_Url = root.InnerText;
					continue;
				}
				if(root.Name.Equals("QuitAd"))
				{
					QuitAd_Url = root.InnerText;
					continue;
				}
				int id = Convert.ToInt32(root.Attributes["id"].Value);     //活动ID
				string url = root.Attributes["url"].Value.ToString();     //超链接

				
				// Add throws on a repeated id; only XML and IO errors are caught, so a duplicate, a
				// missing attribute or a non-numeric id escapes this method.
				dic.Add(id, url);
			}
		}
		catch(XmlException e)
		{
			Debug.Log("读取GameActivity.xml 报错：" + e.Message);
		}
		catch(System.IO.IOException e)
		{
			Debug.Log("读取GameActivity.xml 报错：" + e.Message);
		}
		// After an XML or IO error, the dictionary holds whatever was added before it; if that is
		// nothing, Show draws the label.
		return dic;
	}
}
