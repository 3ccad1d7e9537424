/*
 * Queues messages and shows the oldest in a draggable window that starts centred on the screen.
 * Show draws nothing when the queue is empty or the current player's DeskNumber is above -1.
 * CreateWindow draws the head message, and its buttons run the matching callback and remove it.
 * AddToBuffer skips messages equal by Msg and MsgType and sorts the queue by InputDate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MessageDialog2{

	public delegate void QuestionMsgConfirmDelegate();
	public delegate void QuestionMsgCancelDelegate();
	
	/// <summary>
	/// Centred using the screen size at the moment the instance is created.
	/// </summary>
	private Rect MessageDialogRect = new Rect((Screen.width-335.0f)/2.0f, (Screen.height-189f)/2.0f,335f, 189f);
	private List<MessageBufferStruct> MessageBuffer;
	private int WindowID = -1;	//窗口ID
	private CommonParent form;
	

	public MessageDialog2(int _winID){
		WindowID = _winID;
		MessageBuffer = new List<MessageBufferStruct>();
	}
	
	public void Show(int winId){
		if(MessageBuffer.Count<=0 || GlobalClass.CurrentPlayer.DeskNumber>-1) return;
		MessageDialogRect = GUI.Window(winId, MessageDialogRect, CreateWindow, "", "friend_InfoBG");
	}
	
	private void CreateWindow(int winId){
		MessageBufferStruct msg = MessageBuffer[0];	
		
		// The close button removes the message without running any callback.
		if (GUI.Button(new Rect(307, 17, 16, 16),"", "bt_close")) {
			Close();
			return;
		}
		
		GUI.Label(new Rect(25, 67, 32, 32), "", "icon_" + msg.MsgType.ToString());
		GUI.Label(new Rect(64, 59, 250, 60), msg.Msg);
		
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
		else if(msg.MsgType==MsgDialogType.Infomation){
			if (GUI.Button(new Rect(114, 147, 74, 27), "", "bt_confirm"))
				
			{
				//发送确定请求消息
				if(msg.MsgOKCallback!=null)
				{
					msg.MsgOKCallback();
				}
				Close();
			}
		}
		
		// Called last so the buttons above take their clicks before the window area handles
		// dragging.
		GUI.DragWindow();	

	}
	
	private void Close(){
		if(MessageBuffer.Count>0) MessageBuffer.RemoveAt(0);
	}
	
	public void AddToBuffer(MessageBufferStruct msg){
		if(!MessageBuffer.Contains(msg)) MessageBuffer.Add(msg);
		MessageBuffer.Sort();		
	}
}
