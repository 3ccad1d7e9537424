/*
 * Shows and hides the player info panels while the mouse hovers over a seat object, using the
 * object's name, Player_0 to Player_3, to pick the seat. Awake caches this object's name and the
 * Main component from the Main Camera object, and both mouse handlers work only through that Main
 * reference. The static ShowUserInfo flag gates all panel changes. On enter in a non-match room,
 * hovering Player_1, Player_2 or Player_3 turns on that seat's panel, PlayInfo0, and the panel of
 * each other seat whose player object is active. Outside the Gameing state, entering also hides
 * the feng markers. On exit, the panels are turned off again.
 */
using System;
using UnityEngine;
public class UIwindows : MonoBehaviour {
	
	//物体
	public Transform[] allChildren;
	//主逻辑对象
	Main m;
	//游戏对象名字; string 型默认赋值空
	string ObjectName = string.Empty;
	
	/// <summary>
	/// Static, so one value is shared by every UIwindows instance; when it is false, enter and exit
	/// only update RightItems.IsEnter, and enter also records the hovered name.
	/// </summary>
	public static bool ShowUserInfo = true;
	
	void Awake() {
		// The name is read once here, so renaming the object later does not change which seat
		// branch runs.
		ObjectName = gameObject.name;
		//查找名称为"Main Camera"的物体，获取其上挂载的Main组件
		m = GameObject.Find("Main Camera").GetComponent<Main>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//ui鼠标移动在物体上触发
	public void OnMouseEnter(){
		// This is set before the ShowUserInfo check, so Main sees the hover even when the panels
		// stay hidden.
		m.RightItems.IsEnter = true;
		m.MouserEnterObjName = gameObject.name;
		
		if(ShowUserInfo){

			if(ObjectName.Equals("Player_0")){
				
				// In a match room, entering a seat changes no panels or markers; only the two
				// fields above are updated.
				if(GlobalClass.CurrentRoomInfo.bMatchRoom) {
					return;
				}
				
				//如果游戏状态不处于 游戏中
				if(m.gameStatus != GameStatus.Gameing){
					//关闭 点劈标记  对应的游戏对象
					m.PlayerInfo["feng_0"].gameObject.active = false;
					
					//如果不是比赛房
					if(!GlobalClass.CurrentRoomInfo.bMatchRoom){
						
						m.PlayerInfo["feng_1"].gameObject.active = false;
						m.PlayerInfo["feng_2"].gameObject.active = false;
						m.PlayerInfo["feng_3"].gameObject.active = false;
						
					}
				}
				
			}else if(ObjectName.Equals("Player_1")){
							
				if(GlobalClass.CurrentRoomInfo.bMatchRoom) {
					return;
				}
				
				//m: Main类文件 本地对象: Main(mo)
				m.PlayInfo1.SetActiveRecursively(true);
				m.PlayInfo0.SetActiveRecursively(true);
				
				// Seats with an inactive player object keep their panel off. For example, if
				// player_3 is inactive, hovering Player_1 shows only PlayInfo0 and PlayInfo1, plus
				// PlayInfo2 if player_2 is active.
				if(m.player_2.activeInHierarchy){
					m.PlayInfo2.SetActiveRecursively(true);
				}
				
				if(m.player_3.activeInHierarchy){
					m.PlayInfo3.SetActiveRecursively(true);
				}
				
				if(m.gameStatus != GameStatus.Gameing){
					m.PlayerInfo["feng_0"].gameObject.active = false;
				}
				
				if(!GlobalClass.CurrentRoomInfo.bMatchRoom){
					
					if(m.gameStatus != GameStatus.Gameing){
						
						m.PlayerInfo["feng_1"].gameObject.active = false;
						m.PlayerInfo["feng_2"].gameObject.active = false;
						m.PlayerInfo["feng_3"].gameObject.active = false;
					}
				}//如果是比赛房
				else{
					m.PlayInfo1.SetActiveRecursively(false);
				}
			}else if(ObjectName.Equals("Player_2")){
								
				if(GlobalClass.CurrentRoomInfo.bMatchRoom) {
					return;
				}
				m.PlayInfo2.SetActiveRecursively(true);
				m.PlayInfo0.SetActiveRecursively(true);
				if(m.player_1.activeInHierarchy){
					m.PlayInfo1.SetActiveRecursively(true);
				}
				
				if(m.player_3.activeInHierarchy){
					m.PlayInfo3.SetActiveRecursively(true);
				}
				
				if(m.gameStatus != GameStatus.Gameing){
					m.PlayerInfo["feng_0"].gameObject.active = false;
				}
				
				if(!GlobalClass.CurrentRoomInfo.bMatchRoom){
					
					if(m.gameStatus != GameStatus.Gameing){
						
						m.PlayerInfo["feng_1"].gameObject.active = false;
						m.PlayerInfo["feng_2"].gameObject.active = false;
						m.PlayerInfo["feng_3"].gameObject.active = false;
					}
				}
				
			}else if(ObjectName.Equals("Player_3")){
								
				if(GlobalClass.CurrentRoomInfo.bMatchRoom) {
					return;
				}
				
				m.PlayInfo3.SetActiveRecursively(true);
				m.PlayInfo0.SetActiveRecursively(true);
				if(m.player_1.activeInHierarchy){
					m.PlayInfo1.SetActiveRecursively(true);
				}
				
				if(m.player_2.activeInHierarchy){
					m.PlayInfo2.SetActiveRecursively(true);
				}
				
				if(m.gameStatus != GameStatus.Gameing){
					m.PlayerInfo["feng_0"].gameObject.active = false;
				}
				
				if(!GlobalClass.CurrentRoomInfo.bMatchRoom){
					
					if(m.gameStatus != GameStatus.Gameing){
						
						m.PlayerInfo["feng_1"].gameObject.active = false;
						m.PlayerInfo["feng_2"].gameObject.active = false;
						m.PlayerInfo["feng_3"].gameObject.active = false;
					}
				}
			}
		}
	}
	
	//ui鼠标离开物体时触发
	public void OnMouseExit(){
		m.RightItems.IsEnter = false;
		
		if(ShowUserInfo){
			if(ObjectName.Equals("Player_0")){

				// Player_0 turns off PlayInfo0 in every room type, while the other seats clear the
				// panels only outside match rooms.
				m.PlayInfo0.SetActiveRecursively(false);
				
				if(!GlobalClass.CurrentRoomInfo.bMatchRoom){
					m.PlayInfo1.SetActiveRecursively(false);
					m.PlayInfo2.SetActiveRecursively(false);
					m.PlayInfo3.SetActiveRecursively(false);
				}
			}else if(ObjectName.Equals("Player_1")){

				if(!GlobalClass.CurrentRoomInfo.bMatchRoom){
					m.PlayInfo0.SetActiveRecursively(false);
					m.PlayInfo1.SetActiveRecursively(false);
					m.PlayInfo2.SetActiveRecursively(false);
					m.PlayInfo3.SetActiveRecursively(false);
				}
				
			}else if(ObjectName.Equals("Player_2")){
				
				if(!GlobalClass.CurrentRoomInfo.bMatchRoom){

					m.PlayInfo0.SetActiveRecursively(false);
					m.PlayInfo1.SetActiveRecursively(false);
					m.PlayInfo2.SetActiveRecursively(false);
					m.PlayInfo3.SetActiveRecursively(false);
				}
				
			}else if(ObjectName.Equals("Player_3")){
				
				if(!GlobalClass.CurrentRoomInfo.bMatchRoom){
					m.PlayInfo0.SetActiveRecursively(false);
					m.PlayInfo1.SetActiveRecursively(false);
					m.PlayInfo2.SetActiveRecursively(false);
					m.PlayInfo3.SetActiveRecursively(false);
				}
			}
		}
	}
}
