/*
 * A tile-setting tool: two buttons turn on a picker window that either replaces the local hand or
 * sends a set of single tiles. Each tile button adds a MaJiang code to NewMyShouPaiList and a
 * label to DisMjlist. A seat button passes the list to MsgOk, which checks it, hands it to the
 * Main component on the main camera and then resets the picker.
 */
using UnityEngine;
using System.Collections.Generic;

public class PeiPaiQi : MonoBehaviour {
	
	public GUISkin Myskin;

	private bool SetShouPaiWindow;

	private bool SetDanPaiWindow;

	private int MaxNum;

	private int TotelNum;

	private string DisMjlist;

	private List<MaJiang> NewMyShouPaiList;

	private Main MainClass;

    private bool bfeifa;



	
	void Start () {
		DisMjlist=string.Empty;
		TotelNum=0;
		MaxNum=0;
		NewMyShouPaiList=new List<MaJiang>();
		MainClass=Camera.mainCamera.GetComponent<Main>();
	}
	
	void Update () {
	
	

	}

	void OnGUI(){
		GUI.skin=Myskin;
		// The toggle buttons are drawn only in the editor or a debug build, but a window that is
		// already on keeps drawing either way.
		if (Application.isEditor || Debug.isDebugBuild)
		{
			if(GUI.Button(new Rect(Screen.width-196,15,100,80),"手牌")){
				SetShouPaiWindow=!SetShouPaiWindow;
			}
			
			if(GUI.Button(new Rect(Screen.width-436,15,100,80),"单牌")){
				SetDanPaiWindow=!SetDanPaiWindow;
			}
			
		}
		
		if(SetShouPaiWindow){
			MaxNum=12;
			// Both windows use window ID 2 and the same callback. Only MaxNum differs between
			// them.
			GUI.Window(2,new Rect(Screen.width/2-250,Screen.height/2-155,400,220),ShowPeiPaiWindow,"测试版");
		}
		
		if(SetDanPaiWindow){
			MaxNum=10;
			GUI.Window(2,new Rect(Screen.width/2-250,Screen.height/2-155,400,220),ShowPeiPaiWindow,"测试版");
		}     
	}
	
	private void ShowPeiPaiWindow(int windowID){
		
		GUI.DragWindow(new Rect(0,0,400,30));
		
		for(int i=0;i<9;i++){
			if(GUI.Button(new Rect(20+(i*32),30,30,30),i+1+"万")){
				// The check runs before the increment, so up to MaxNum+1 tiles fit: 13 in the hand
				// window and 11 in the single-tile window.
				if(TotelNum<=MaxNum){
					TotelNum++;
					DisMjlist+=(i+1)+"万，";
					// Codes are offset by suit. 万 is 16+n, so 5万 is 21. 索 is 32+n and 筒 is 48+n.
					// The winds use 65 to 68 and 中, 发, 白 use 81 to 83.
					NewMyShouPaiList.Add(new MaJiang(16+(i+1)));
				}
			}
		}
		
		for(int i=0;i<9;i++){
			if(GUI.Button(new Rect(20+(i*32),60,30,30),i+1+"索")){
				if(TotelNum<=MaxNum){
					TotelNum++;
					DisMjlist+=(i+1)+"索，";
					NewMyShouPaiList.Add(new MaJiang(32+(i+1)));
				}
			}
		}
		
		for(int i=0;i<9;i++){
			if(GUI.Button(new Rect(20+(i*32),90,30,30),i+1+"筒")){
				if(TotelNum<=MaxNum){
					TotelNum++;
					DisMjlist+=(i+1)+"筒，";
					NewMyShouPaiList.Add(new MaJiang(48+(i+1)));
				}
			}
		}
		
		if(GUI.Button(new Rect(20,120,38,30),"东风")){
			if(TotelNum<=MaxNum){
				DisMjlist+="东风，";
				TotelNum++;
				NewMyShouPaiList.Add(new MaJiang(65));
			}
		}
		if(GUI.Button(new Rect(60,120,38,30),"南风")){
			if(TotelNum<=MaxNum){	
				DisMjlist+="南风，";
				TotelNum++;
				NewMyShouPaiList.Add(new MaJiang(66));
			}
		}
		
		if(GUI.Button(new Rect(100,120,38,30),"西风")){
			if(TotelNum<=MaxNum){	
				DisMjlist+="西风，";
				TotelNum++;
				NewMyShouPaiList.Add(new MaJiang(67));
			}
		}
		
		if(GUI.Button(new Rect(140,120,38,30),"北风")){
			if(TotelNum<=MaxNum){	
				DisMjlist+="北风，";
				TotelNum++;
				NewMyShouPaiList.Add(new MaJiang(68));
			}
		}
		
		if(GUI.Button(new Rect(180,120,30,30),"中")){
			if(TotelNum<=MaxNum){
				DisMjlist+="中，";
				TotelNum++;
				NewMyShouPaiList.Add(new MaJiang(81));
			}
		}
		
		if(GUI.Button(new Rect(210,120,30,30),"发")){
			if(TotelNum<=MaxNum){
				DisMjlist+="发，";
				TotelNum++;
				NewMyShouPaiList.Add(new MaJiang(82));
			}
		}
		
		if(GUI.Button(new Rect(240,120,30,30),"白")){
			if(TotelNum<=MaxNum){
				DisMjlist+="白，";
				TotelNum++;
				NewMyShouPaiList.Add(new MaJiang(83));
			}
		}
		
		// Editing this text field changes only the label string, not NewMyShouPaiList.
		DisMjlist=GUI.TextField(new Rect(20,150,350,30),DisMjlist);
		
		if(GUI.Button(new Rect(120,180,80,33),"清零"))
		{
			TotelNum=0;
			DisMjlist=string.Empty;
			NewMyShouPaiList.Clear();
		}
		
		if(GUI.Button(new Rect(220,180,80,33),"关闭"))
		{
			if(SetShouPaiWindow)
			{
			    SetShouPaiWindow=false;
			}
			
			if(SetDanPaiWindow)
			{
			SetDanPaiWindow=false;
			}
            bfeifa = false;
			TotelNum=0;
			DisMjlist=string.Empty;
			NewMyShouPaiList.Clear();
		}
			

		// Each seat button passes that player's desk index, but only the PeiPai path uses it.
		if(GUI.Button(new Rect(326,30,50,30),"下家"))
		{
			MsgOk((byte)MainClass.RightPlayer.DeskIndex);
		}

		if(GUI.Button(new Rect(326,70,50,30),"对家"))
		{
			MsgOk((byte)MainClass.DmPlayer.DeskIndex);
		}

		if(GUI.Button(new Rect(326,110,50,30),"上家"))
		{
			MsgOk((byte)MainClass.LeftPlayer.DeskIndex);
		}

		if(GUI.Button(new Rect(20,180,80,33),"自己"))
		{
			
			MsgOk((byte)GlobalClass.CurrentPlayer.DeskIndex);
		}
	}

	private void MsgOk(byte deskIndex){
		// With an empty selection or an empty local hand nothing happens, and the picker keeps its
		// state.
		if(NewMyShouPaiList.Count<=0){
			return;
		}
		if(MainClass.MyListMajiang.Count<=0){
			return;
		}
		
		
		if(SetShouPaiWindow){
			// The tile count must equal the current hand's count. The call is also refused while
			// OutCardIndex equals the local desk index. A refusal returns before the picker reset
			// below.
			if(NewMyShouPaiList.Count!=MainClass.MyListMajiang.Count || MainClass.OutCardIndex==(int)GlobalClass.CurrentPlayer.DeskIndex ){
				return;
			}
			SetShouPaiWindow=false;
			MainClass.PeiShouPai(NewMyShouPaiList);
			MainClass.MyListMajiang.Clear();
			// AddRange copies the elements, so clearing NewMyShouPaiList below leaves Main's hand
			// list intact.
			MainClass.MyListMajiang.AddRange(NewMyShouPaiList);
			MainClass.ShouPaiPaiXu(false);
		}
		
		if(SetDanPaiWindow){	
            if (!bfeifa)
            {
			    MainClass.PeiDanPai(NewMyShouPaiList);
            }
            else
            {
                MainClass.PeiPai(NewMyShouPaiList,deskIndex,(byte)GlobalClass.CurrentPlayer.DeskIndex);
            }
			SetDanPaiWindow=false;
		}
		TotelNum=0;
		DisMjlist=string.Empty;
		NewMyShouPaiList.Clear();
        bfeifa = false;
	}



}
