/// <summary>
/// 窗体系统消息及提示框类
/// </summary>
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows queued messages one at a time in a modal window through ModalDialog. Show must be called
/// on every GUI pass, and it always draws the message at index 0 of the queue.
/// </summary>
public class MessageDialog{
	
	public delegate void QuestionMsgConfirmDelegate();
	public delegate void QuestionMsgCancelDelegate();
	
	private Rect MessageDialogRect = new Rect(344.5f, 289.5f,335f, 189f);
	/// <summary>
	/// Pending messages, kept sorted by InputDate so the oldest sits at index 0; closing a dialog
	/// removes that entry.
	/// </summary>
	private List<MessageBufferStruct> MessageBuffer;
	private int WindowID = -1;	//窗口ID
	private CommonParent form;
	

	public MessageDialog(int _winID){
		WindowID = _winID;
		MessageBuffer = new List<MessageBufferStruct>();		
	}
	
	/// <summary>
	/// The skin is loaded before the empty check, so it is replaced on every call even when nothing
	/// is queued.
	/// </summary>
	public void Show(){
		GUI.skin = Resources.Load("Login/Guiskin/MsgBoxSkin") as GUISkin;
		if(MessageBuffer.Count<=0) return;
		
		MessageBufferStruct msg = MessageBuffer[0];
		// ZheZhao 1 masks the screen with the default call, 2 passes true, and any other value
		// draws no mask.
		if(msg.ZheZhao==1)
		{
			Common.ScrrenMask();
		}
		else if(msg.ZheZhao==2)
		{
			Common.ScrrenMask(true);
		}
		
		//弹出克制框开始处理
		if(msg.MsgType==MsgDialogType.Prize || msg.MsgType==MsgDialogType.MatchTip)
		{
			// MessageBufferStruct is a class, so this writes the style into the queued object
			// itself, and the style stays set on later passes.
			msg.style="peize_window";
			MessageDialogRect=new Rect(340, 289.5f,457, 318);
		}else
        {
            MessageDialogRect = new Rect(344.5f, 289.5f,335f, 189f);
		}
		// The returned rect is stored, but the branch above rebuilds it before every call, so the
		// window always sits at those fixed coordinates.
		MessageDialogRect = ModalDialog.ShowModalDialog(MessageDialogRect,string.Empty,msg.style,(int windowID) =>
		{
			if(msg.MsgType==MsgDialogType.Prize)
			{
				GUI.Label(new Rect(0,0,427,218),string.Empty,msg.prize_bg);
			}
			if(msg.MsgType==MsgDialogType.MatchTip)
			{
				GUI.Label(new Rect(0,0,427,218),string.Empty,msg.datingtishi_bg);
			}
			// Every type except Prize gets a close button. It runs MsgOKCallback for Infomation,
			// MsgEscCallBack for Question and MatchTip, and no callback for other types, then
			// drops the message.
			if(msg.MsgType!=MsgDialogType.Prize)
			{
				string tempStr=string.Empty;
				Rect tempRect=new Rect(307, 12, 16, 16);
				if(msg.MsgType==MsgDialogType.MatchTip)
				{
					tempStr=msg.datingtishi_close;
					tempRect=new Rect(397, 8, 30, 30);
				}else
				{
					tempStr="bt_close";
					tempRect=new Rect(307, 12, 16, 16);
				}
				if (GUI.Button(tempRect, "",tempStr)) {
					if(msg.MsgType==MsgDialogType.Infomation)
					{
						if (msg.MsgOKCallback != null) {
							msg.MsgOKCallback();
						}
					}
					else if(msg.MsgType==MsgDialogType.Question || msg.MsgType==MsgDialogType.MatchTip)
					{
						if (msg.MsgEscCallBack != null) {
							msg.MsgEscCallBack();
						}
					}	
					Close();
					return;
				}
			}
			int height=0;
			// Messages of 20 characters or fewer are moved down 6 pixels; for example, a
			// 12-character text is labelled at y 71 instead of 65.
			if(msg.Msg.Length<=20)
			{
				height=6;
			}
			GUI.Label(new Rect(25, 67, 32, 32), "", "icon_" + msg.MsgType.ToString());
			GUI.contentColor=Color.blue;
			if(msg.IsUrlLink)
			{
				// An invisible button covers the text area and opens UrlAddress. The underline is
				// UnderLineCounts pairs of underscores, so 3 gives six underscores.
				if (GUI.Button(new Rect(64, 65+height, 250, 60), "",SetGUIStyle.SetFontStyle(14,Color.blue,FontStyle.Normal)))
				{
					LoginSite.JumpUrl(msg.UrlAddress);
				}
				string underlineStr=string.Empty;
				for(int i=0;i<msg.UnderLineCounts;i++)
				{
					underlineStr=underlineStr+"__";
				}
				GUI.Label(new Rect(64, 65+height, 250, 60), underlineStr);
			}
			
			if(msg.MsgType==MsgDialogType.Prize)
			{
				GUI.Label(new Rect(138, 80+height, 250, 80), msg.Msg,SetGUIStyle.SetFontStyle(13,Color.black,FontStyle.Bold,true));
			}
			else
			{
				GUI.Label(new Rect(64, 65+height, 250, 60), msg.Msg);
			}
			
			// Question gets confirm and cancel buttons, and each runs its callback before removing
			// the message; the rest of this pass still draws from the captured msg.
			if(msg.MsgType==MsgDialogType.Question){
				if (GUI.Button(new Rect(90, 147, 74, 27), "", "bt_confirm"))
				{
					//发送确定请求消息
					if(msg.MsgOKCallback!=null)
					{
						msg.MsgOKCallback();
					}
					Close();
				}

				if (GUI.Button(new Rect(170, 147, 74, 27), "", "bt_cancel")) 
				{
					//发送取消请求消息
					if(msg.MsgEscCallBack!=null)
					{
						msg.MsgEscCallBack();
					}
					Close();
				}
			}
			else if(msg.MsgType==MsgDialogType.Infomation || msg.MsgType==MsgDialogType.JinBiBuZu || msg.MsgType==MsgDialogType.Prize || msg.MsgType==MsgDialogType.MatchTip)
			{
				string tempStr=string.Empty;
				// JinBiBuZu keeps this default rect with the height offset; every other type in
				// this branch replaces it with a fixed rect.
				Rect tempRect=new Rect(126, 143+height, 94, 37);
				if(msg.MsgType==MsgDialogType.JinBiBuZu)
				{
					tempStr=msg.jinbibuzu_style;
				}
				else if(msg.MsgType==MsgDialogType.Prize)
				{
					tempStr=msg.prize_btn;
					tempRect=new Rect(131,195, 156, 48);
				}else if(msg.MsgType==MsgDialogType.MatchTip)
				{
					tempStr=msg.datingtishi_btn;
					tempRect=new Rect(131,195, 156, 48);
				}else
				{
					tempStr=msg.bt_confirm;
					tempRect=new Rect(131, 147, 74, 27);
				}
				
				if (GUI.Button(tempRect,"",tempStr))
					
				{
					//发送确定请求消息
					if(msg.MsgOKCallback!=null)
					{
						msg.MsgOKCallback();
					}
					if(msg.MsgType==MsgDialogType.JinBiBuZu)
					{
						// For JinBiBuZu the OK callback runs first, then the page formed by
						// joining IndexUrl and PayCenterUrl is opened.
						LoginSite.JumpUrl(UrlConfig.Instance.GetNode("URlConfig/IndexUrl")+Config.GetInstance().GetNodeValue("Config/Hall/PayCenterUrl"));
					}
					Close();
				}
			}
		});
	}
	
	private void Close(){
		// Removes the shown message, and does nothing when the queue is empty.
		if(MessageBuffer.Count>0) MessageBuffer.RemoveAt(0);
	}
	
	public void AddToBuffer(MessageBufferStruct msg){
		// Removing the head first means a new message replaces the one on screen instead of
		// waiting behind it; a message equal to a queued one is not added.
		Close();
		if(!MessageBuffer.Contains(msg)) MessageBuffer.Add(msg);
		MessageBuffer.Sort();		
	}
	
	public int MessageCount{
		get{return MessageBuffer.Count;}
	}	
}

/// <summary>
/// A reference type despite its name. Equals and GetHashCode use only Msg and MsgType, while
/// ordering uses InputDate.
/// </summary>
public class MessageBufferStruct:IComparable<MessageBufferStruct>{
	
	public MessageBufferStruct(){
		InputDate = DateTime.Now;
	}
	
	public DateTime InputDate;
	public string Msg = string.Empty;
	public bool IsUrlLink = false;
	public string UrlAddress = string.Empty;
	public int UnderLineCounts=0;
	public int ZheZhao=0;
	
	public MsgDialogType MsgType;
	public string style="friend_InfoBG";
	public string jinbibuzu_style="chongzhiBtn";
	public string prize_btn="prize_btn";
	public string prize_bg="prize_bg";
	public string bt_confirm="bt_confirm";
	
	public string datingtishi_bg="datingjinbibuzutishi_bg";
	public string datingtishi_btn="datingjinbibuzutishi_btn";
	public string datingtishi_close="datingtishi_close";
	
	public MessageDialog.QuestionMsgConfirmDelegate MsgOKCallback;
	public MessageDialog.QuestionMsgCancelDelegate MsgEscCallBack;
	
	public override bool Equals (object obj)
	{
		if(!(obj is MessageBufferStruct)) return false;
		MessageBufferStruct msg = (MessageBufferStruct) obj;
		return msg.Msg.Equals(this.Msg) && msg.MsgType ==this.MsgType;
	}	
	
	public override int GetHashCode ()
	{
		return Msg.GetHashCode() ^ MsgType.GetHashCode();
	}
	
	public override string ToString ()
	{
		return InputDate.ToString("yyyy-MM-dd HH:mm:ss") + " > " + Msg;
	}
	
	#region IComparable<MessageBufferStruct> 成员
	/// <summary>
	/// Sorts oldest first. List.Sort is not stable, so messages with equal InputDate may swap
	/// order.
	/// </summary>
	public int CompareTo(MessageBufferStruct other)
	{
		return InputDate.CompareTo(other.InputDate);
	}
	#endregion
}
