/*
 * Draws a side-panel GUI window as a column of buttons, 88 pixels wide and spaced 27 pixels apart,
 * plus a 94x17 toggle strip at the top. Three of the buttons each step a counter through a fixed
 * cycle of textures, apply the chosen texture to scene objects and save it to PlayerPrefs as the
 * texture name and the counter joined by a comma. The other buttons flip the shared flg flag, hide
 * or open the ask and LaBa panels, send a TrusteeAction message, or cancel it. In match rooms
 * several buttons are drawn as labels that cannot be clicked.
 */
using UnityEngine;

public partial class Main : GameParent
{
	void DoMyWindow1(int windowID)
	{
		// sanjiao is used as the style of this strip, so each click flips flag1 and also swaps
		// which style name draws it on the next frame.
		if(GUI.Button(new Rect(0, 0, 94, 17), string.Empty,sanjiao))
		{
			if(flag1==true)
			{
				flag1 = false;
				sanjiao = "sanjiao2";
				
			}else
			{
				flag1 = true;
				sanjiao = "sanjiao1";
				
			}
		}
		// The button becomes a plain label in a match room, or while flag is true.
		if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
		{
			//快速开始
			if (flag)
			{
				GUI.Label(new Rect(3, 20, 88, 24), string.Empty, "kuaisu4");
			}
			else if (GUI.Button(new Rect(3, 20, 88, 24), string.Empty, "kuaisu"))
			{
				// These two panels are hidden before flg is flipped; the invite and LaBa buttons
				// set flg back to false.
				GameInvateShow.ShowAskWindow=false;
				LaBaInvateShow.ShowLaBa=false;
				if(flg==false)
				{
					flg = true;
				}else
				{
					flg = false;
				}
				print (flg);
			}
		}
		else
		{
			GUI.Label(new Rect(3, 20, 88, 24), string.Empty, "kuaisu4");
		}

		//麻将
		if (GUI.Button(new Rect(3, 47, 88, 24), string.Empty,"majiang"))
		{
			// The counter is increased before the switch, so from 7 it reaches 8, picks mj_white
			// and resets to 0, and the next click gives 1 and mj_blue; a value above 8 matches no
			// case, so the old texture is kept and saved again.
			Mj_State++;
			switch (Mj_State)
			{
			case 1:
				Mj_Texture = Mj_Textures["mj_blue"];
				break;
			case 2:
				Mj_Texture = Mj_Textures["mj_green"];
				break;
			case 3:
				Mj_Texture = Mj_Textures["mj_red"];
				break;
			case 4:
				Mj_Texture = Mj_Textures["mj_orange"];
				break;
			case 5:
				Mj_Texture = Mj_Textures["mj_black"];
				break;
			case 6:
				Mj_Texture = Mj_Textures["mj_olivegreen"];
				break;
			case 7:
				Mj_Texture = Mj_Textures["mj_purple"];
				break;
			case 8:
				Mj_Texture = Mj_Textures["mj_white"];
				Mj_State = 0;
				break;
			}
			// The state part lets the cycle resume where it stopped, e.g. "…,3" after the third
			// colour.
			PlayerPrefs.SetString("mjbacktexture", Mj_Texture.name + "," + Mj_State.ToString());
			//设置麻将背景
			foreach(GameObject gobj in MyShouPai)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;
			// The lists are walked directly, while the dictionaries further down are walked
			// through their Values.
			foreach(GameObject gobj in LeftShouPai)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;
			foreach(GameObject gobj in RightShouPai)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;
			foreach(GameObject gobj in DmShouPai)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;
			foreach(GameObject gobj in MyPaiQiang)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;
			foreach(GameObject gobj in LeftPaiQiang)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;
			foreach(GameObject gobj in RightPaiQiang)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;
			foreach(GameObject gobj in DmPaiQiang)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;
			foreach(GameObject gobj in MyHuaPaiList)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;
			foreach(GameObject gobj in LeftHuaPaiList)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;
			foreach(GameObject gobj in RightHuaPaiList)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;
			foreach(GameObject gobj in DmHuaPaiList)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;
			foreach(GameObject gobj in MyLanPaiMJs.Values)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;
			foreach(GameObject gobj in LeftLanPaiMJs.Values)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;
			foreach(GameObject gobj in RightLanPaiMJs.Values)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;
			foreach(GameObject gobj in DmLanPaiMJs.Values)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;
			foreach(GameObject gobj in MyOutMJs.Values)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;
			foreach(GameObject gobj in LeftPlayerOutMJs.Values)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;
			foreach(GameObject gobj in RightPlayerOutMJs.Values)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;
			foreach(GameObject gobj in OppositePlayerOutMJs.Values)
				gobj.gameObject.renderer.material.mainTexture = Mj_Texture;


		}
		//桌面

		if (GUI.Button(new Rect(3, 74, 88, 24), string.Empty,"zhuomian"))
		{
			// The same pattern runs over three textures, and at 3 the counter resets to 0.
			Desk_State++;
			switch (Desk_State)
			{
			case 1:
				Desk_Texture = Desk_Textures["table_black"];
				break;
			case 2:
				Desk_Texture = Desk_Textures["table_blue"];
				break;
			case 3:
				Desk_Texture = Desk_Textures["table_green"];
				Desk_State=0;
				break;
			}
			PlayerPrefs.SetString("desktexture", Desk_Texture.name + "," + Desk_State.ToString());


			foreach(GameObject gobj in DeskObject.Values)
				gobj.gameObject.renderer.material.mainTexture = Desk_Texture;

		}

		//桌边
		if (GUI.Button(new Rect(3, 101, 88, 24), string.Empty,"zhuobian"))
		{
			// There are four steps here, and at 4 the counter resets to 0.
			DeskBian_State++;

			switch (DeskBian_State)
			{
			case 1:
				DeskBian_Texture = Desk_Bians["table_bian1"];
				break;
			case 2:
				DeskBian_Texture = Desk_Bians["table_bian2"];
				break;
			case 3:
				DeskBian_Texture = Desk_Bians["table_bian3"];
				break;
			case 4:
				DeskBian_Texture = Desk_Bians["table_bian4"];
				DeskBian_State = 0;
				break;
			}

			PlayerPrefs.SetString("deskbian", DeskBian_Texture.name + "," + DeskBian_State.ToString());
			// sharedMaterial is changed here instead of material, so every renderer that uses this
			// material picks up the new texture.
			NewTable.renderer.sharedMaterial.mainTexture= DeskBian_Texture;
		}	

		//邀请
		if (GlobalClass.CurrentRoomInfo.bMatchRoom)
		{
			GUI.Label(new Rect(3, 128, 88, 24), string.Empty, "yaoqing_match");
		}
		else if (GUI.Button(new Rect(3, 128, 88, 24), string.Empty, "yaoqing"))
		{
			flg = false;
			LaBaInvateShow.ShowLaBa=false;
			// flg and LaBa are still cleared when IsYiQuanSai blocks the invite.
			if(!GlobalClass.IsYiQuanSai)
				GameInvateShow.Invate();
		}

		//托管
		if (!IsTuoGuanIng)
		{
			 // GUI.Button is evaluated first, so the button is always drawn, and the other
			 // conditions only gate what happens after a click.
			 if (GUI.Button(new Rect(3, 155, 88, 24), string.Empty, "tuoguan") && UIwindows.ShowUserInfo && GlobalClass.CurrentPlayer.IsReady)
			 {
				 //发送到服务器
				 MessageStruct.TrusteeAction obj = new MessageStruct.TrusteeAction();
				 obj.station = (short)GlobalClass.CurrentPlayer.DeskIndex;
				 obj.trustee = 1;
				 SendData(obj, 301, 55);

				 //手动托管时
				 if (OutCardIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
				 {
					 //自动出牌
					 if (MyListMajiang.Count == 2 || MyListMajiang.Count == 5 || MyListMajiang.Count == 8 || MyListMajiang.Count == 11 || MyListMajiang.Count == 14)
					 {
						 // A discard is only started when the hand count is 3n+2 (2, 5, 8, 11 or
						 // 14), and only when OutCardIndex equals this player's desk index.
						 StartCoroutine(TuoGuan(new MaJiang(0), 1.5f, false));
					 }
				 }
			 }
		}
		else if (GUI.Button(new Rect(3, 155, 88, 24), string.Empty, "quxiaotuoguan") && UIwindows.ShowUserInfo)
		{
			// Cancelling needs only ShowUserInfo, while starting trustee also needs IsReady.
			CancelTuoGuangHelp();
		}

		//喇叭
		if (GlobalClass.CurrentRoomInfo.bMatchRoom)
		{
			GUI.Label(new Rect(3, 182, 88, 24), string.Empty, "laba_match");
		}
		else if (GUI.Button(new Rect(3, 182, 88, 24), string.Empty, "laba"))
		{
			flg = false;
			GameInvateShow.ShowAskWindow=false;
			// Opening LaBa first clears flg and hides the ask window, the reverse of what the
			// first panel button does.
			LaBaInvateShow.LaBaAction();
		}

	}
}
