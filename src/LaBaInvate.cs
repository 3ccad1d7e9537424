/*
 * Draws a draggable IMGUI window for sending a speaker broadcast. LaBaAction toggles it, and
 * ShowLaBaWindow must run inside OnGUI each frame, handing the drawing to LaBaWindow. A send needs
 * a positive GlobalClass.LabaCount and a non-empty message of at most 90 units as measured by
 * Common.GetByteLengthOfString; sending decrements the count and closes the window.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class LaBaInvate
{
	public bool ShowLaBa = false;
	private CommonParent CP;
	private GUISkin LabaSkin;
	/// <summary>
	/// Centered from the Screen size at construction, so a later resolution change does not move
	/// it. The other rects are relative to this window.
	/// </summary>
	public Rect LaBaRect = new Rect(Screen.width / 2 - 158, Screen.height / 2 - 155, 298, 281);
	public Rect LabaBtnRect = new Rect(100, 229, 92, 33);
	public Rect MessageRect = new Rect(20, 100, 240, 56);
	public Rect NumRect = new Rect(94, 46, 40, 20);
	public Rect MesRect = new Rect(74, 69, 40, 20);
	public Rect NullTipRect = new Rect(70, 209, 150, 30);
	private string LabaMessage = string.Empty;

	public bool BhasLaBa = false;

	public Rect LabaCloseRect = new Rect(273, 2, 19, 19);
	private GUIStyle LabaStyle;

	private string newMessage = string.Empty;
	private int Count = 90;

	public LaBaInvate(CommonParent CP, GUISkin skin)
	{
		this.LabaSkin = skin;
		this.CP = CP;
	}

	public void LaBaAction()
	{
		ShowLaBa = ShowLaBa ? false : true;
	}

	public void ShowLaBaWindow()
	{
		if (ShowLaBa)
		{
			UICommon.WindowAbs(ref LaBaRect);
			if(LabaSkin==null)
			{
				Debug.Log ("ShowInvateWindow XXXXXXXXXXXXXXXXXXX BBBBBBBBBBBBBBBBBB ShowInvateWindow XXXXXXXXXXXXXXXXXXXXXXXXXXXXXX ShowInvateWindow");
			}

			// Window id 18. Assigning back the returned rect keeps the window where a drag left
			// it.
			LaBaRect = GUI.Window(18, LaBaRect, LaBaWindow, string.Empty, LabaSkin.GetStyle("LabaBG"));
		}
		else
		{
            BhasLaBa = false;
		}
	}

	void LaBaWindow(int id)
	{
		if (GUI.Button(LabaBtnRect, string.Empty, LabaSkin.GetStyle("LabaBtn")) || (Event.current.isKey && Event.current.keyCode == KeyCode.Return))
		{
            // With no speakers left, the message is cleared and the tip is shown, and the method
            // returns before the text field is drawn for this event.
            if (GlobalClass.LabaCount <= 0)
            {
                LabaMessage = string.Empty;
                BhasLaBa = true;
                return;
            }

			if (string.IsNullOrEmpty(LabaMessage))
			{
				return;
			}

			SmartFox sm = new SmartFox();
			sm.SendRoomSpeakerMsg(LabaMessage, GlobalClass.CurrentPlayer.Account);

			GlobalClass.LabaCount--;

			LabaMessage = string.Empty;

			Count = 90;

			ShowLaBa = false;
			CP.PublicChat.TipLb = false;
		}

		if (Count > 0)
		{
			LabaMessage = GUI.TextField(MessageRect, LabaMessage, 90, LabaSkin.GetStyle("labamessage"));
		}
		else
		{
			// When Count is 0 the maximum length equals the current length, so no more characters
			// can be typed.
			LabaMessage = GUI.TextField(MessageRect, LabaMessage, LabaMessage.Length, LabaSkin.GetStyle("labamessage"));
		}

		int lableLen = 0;
		if (GUI.changed)
		{
			lableLen = Common.GetByteLengthOfString(LabaMessage);
			Count = 90 - lableLen;
			if (Count < 0)
			{
				// Trims one character at a time from the end. If the measure gives 93, Count is
				// -3, and characters are removed until Count reaches 0 or more.
				while (Count < 0)
				{
					LabaMessage = LabaMessage.Remove(LabaMessage.Length - 1);
					lableLen = Common.GetByteLengthOfString(LabaMessage);
					Count = 90 - lableLen;
				}
			}
		}

		GUI.Label(NumRect, GlobalClass.LabaCount.ToString(), LabaSkin.GetStyle("labanum"));
		GUI.Label(MesRect, Count.ToString(), LabaSkin.GetStyle("labanum"));

        if (BhasLaBa)
        {
            GUI.Label(NullTipRect, "您的喇叭数量不足，请到游戏商城购买", LabaSkin.GetStyle("NullLaBaTip"));
        }

		if (GUI.Button(LabaCloseRect, string.Empty, LabaSkin.GetStyle("LabaClose")))
		{
			ShowLaBa = false;
			BhasLaBa = false;
		}

		// Called last, so the buttons and text field above take clicks before the whole window
		// becomes draggable.
		GUI.DragWindow();
	}
}
