/*
 * Draws the in-game table interface of the partial Main class on each GUI event and wires the NGUI
 * buttons that drive it. OnGUI draws nothing while a room change is under way. Otherwise it slides
 * the side panel, reassigns the button click handlers, runs ChangeDesk, and draws the setup,
 * volume, invite, horn, rank, chat and message-box windows. The handlers and OnGUI share fields
 * such as flg, flag, bBtnWindow, Setup and ShowExitDiag: a click sets one, and later OnGUI calls
 * read it. The exit dialogs leave the room, Setupmenu saves or reloads settings, and
 * ChangeRightPos repositions panels and 3D objects by screen aspect ratio.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
public partial class Main : GameParent
{
    void OnGUI()
    {
        // The custom skin is set first so every IMGUI control drawn below uses it, until it is
        // swapped for ChatSkin near the end.
        GUI.skin = Myskin;
        // While a room change is requested or running, nothing is drawn and no handler is rebound
        // for this event.
        if (BChangeRoom || BChangeRoomIng)
        {
            return;
        }
        UICommon.WindowAbs(ref windowRect);

        // flg is the quick-chat open state. The quick-chat button toggles it, and the invite and
        // horn buttons clear it.
        if (flg)
        {
            newkuaisu();
        }
        if (Event.current.isKey && Event.current.keyCode == KeyCode.Mouse0)
        {
            Debug.Log("======KeyCode.Mouse0===111111111=");
        }
        // posA is the panel's x position and moves 3 pixels per OnGUI call, which can run several
        // times a frame. With flag1 set it slides left to Screen.width - 95 (929 at 1024 wide);
        // otherwise it slides right to Screen.width - 30 (994), leaving a narrow strip on screen.
        windowRect1 = new Rect(posA, 540, 94, 155);
        if (flag1 == true)
        {
            posA -= 3;
            if (posA < Screen.width - 95)
            {
                posA = Screen.width - 95;
            }
            windowRect1 = new Rect(posA, Screen.height - 220, 94, 210);
        }
        else
        {
            posA += 3;
            if (posA > Screen.width - 30)
            {
                posA = Screen.width - 30;
            }
            windowRect1 = new Rect(posA, Screen.height - 220, 94, 210);
        }
        // Handlers are assigned with = rather than +=, so rebinding them on every OnGUI call
        // replaces the previous delegate instead of stacking copies.
        UIEventListener.Get(Mainbutton).onClick = (GameObject ob) =>
        {
            bBtnWindow = !bBtnWindow;
            if (bBtnWindow == true)
            {
                NGUITools.SetActive(btn_window, true);
                // The toggle works as a mute switch: off while background music has volume, on
                // when its volume is zero.
                if (BGMusicObject.audio.volume > 0)
                {
                    SoundControl.GetComponent<UIToggle>().value = false;
                }
                else
                {
                    SoundControl.GetComponent<UIToggle>().value = true;
                }
            }
            else
            {
                NGUITools.SetActive(btn_window, false);
            }
        };
        //邀请按钮
        UIEventListener.Get(Yaoqing_btn).onClick = (GameObject ob) =>
        {
            // In match rooms the click returns at once and does not even close the button panel.
            if (GlobalClass.CurrentRoomInfo.bMatchRoom) return;
            // Clearing flg and the horn flag closes those popups. The invite window itself opens
            // only outside YiQuanSai mode, but the panel closes either way.
            flg = false;
            LaBaInvateShow.ShowLaBa = false;
            if (!GlobalClass.IsYiQuanSai)
            {
                GameInvateShow.Invate();
            }
            NGUITools.SetActive(btn_window, false);
            bBtnWindow = false;
        };
        //喇叭按钮 (as the horn of DoMyWindow1)
        UIEventListener.Get(LaBa_btn).onClick = (GameObject ob) =>
        {
            if (GlobalClass.CurrentRoomInfo.bMatchRoom) return;
            flg = false;
            // Closes the invite prompt and the quick-chat popup before the horn action runs.
            GameInvateShow.ShowAskWindow = false;
            LaBaInvateShow.LaBaAction();
            NGUITools.SetActive(btn_window, false);
            bBtnWindow = false;
        };
        //快咨按钮
        if (flag)
        {
            // flag marks the quick-chat cooldown. The mask sprite drains by 0.07 per second of
            // deltaTime on each call, so a full 1.0 empties in about 14 seconds at one call per
            // frame, and the button's collider stays disabled meanwhile.
            NGUITools.SetActive(lengquezhezhao, true);
            lengquezhezhao.GetComponent<UISprite>().fillAmount -= Time.deltaTime * 0.07f;
            Quickchat_btn.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            NGUITools.SetActive(lengquezhezhao, false);
            Quickchat_btn.GetComponent<BoxCollider>().enabled = true;
        }
        UIEventListener.Get(Quickchat_btn).onClick = (GameObject ob) =>
        {


			// Outside match rooms and when not cooling down, a click closes the invite and horn
			// popups and flips flg. The button panel closes in every case.
			if(!GlobalClass.CurrentRoomInfo.bMatchRoom)

			{
	            if (!flag)
	            {
	                GameInvateShow.ShowAskWindow = false;
	                LaBaInvateShow.ShowLaBa = false;
	                if (flg)
	                {
	                    flg = false;
	                }
	                else
	                {
	                    flg = true;
	                }
	            }
			}
            NGUITools.SetActive(btn_window, false);
            bBtnWindow = false;
        };
        //比赛排行
        UIEventListener.Get(MatchRank_btn).onClick = (GameObject ob) =>
        {
            // Shows both rank objects and sets bShowRank.
            NGUITools.SetActive(Match, true);
            NGUITools.SetActive(Match_BG, true);
			bShowRank=true;
        };
        //系统设置按钮
        UIEventListener.Get(Main_setting).onClick = (GameObject ob) =>
        {
            // Setup makes the GUI.Window call further down draw the settings window on later
            // events.
            Setup = true;
        };

        // These handlers are bound only while the button panel is active. The cancel button is
        // looked up as a child of btn_window.
        if (btn_window.activeInHierarchy == true)
        {
            UIEventListener.Get(Common.FindChild(btn_window, "btnwindiwcancel")).onPress = (GameObject go, bool stat) =>
            {
                NGUITools.SetActive(btn_window, false);
                bBtnWindow = false;

            };
            //麻将皮肤
            UIEventListener.Get(MJTex_btn).onClick = (GameObject go) =>
            {
                // Mj_State cycles through 1 to 8. Case 8 resets it to 0, so the next click gives 1
                // again. A value that reaches 9 also wraps to 0, matches no case and leaves
                // Mj_Texture unchanged for that click.
                Mj_State = Mj_State + 1;
                Debug.Log("==Mj_State==" + Mj_State);
                if (Mj_State > 8)
                {
                    Mj_State = 0;
                }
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
                // Stores the texture's name and the state joined by a comma. After case 8 the
                // stored state is already 0.
                PlayerPrefs.SetString("mjbacktexture", Mj_Texture.name + "," + Mj_State.ToString());
                // Every tile list and dictionary for the My, Left, Right and Dm/Opposite seats is
                // retextured, so tiles already on the table switch skin at once.
                foreach (GameObject ob in MyShouPai)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }

                foreach (GameObject ob in LeftShouPai)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }

                foreach (GameObject ob in RightShouPai)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }

                foreach (GameObject ob in DmShouPai)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }
                foreach (GameObject ob in MyPaiQiang)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }

                foreach (GameObject ob in LeftPaiQiang)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }

                foreach (GameObject ob in RightPaiQiang)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }

                foreach (GameObject ob in DmPaiQiang)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }

                foreach (GameObject ob in MyHuaPaiList)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }

                foreach (GameObject ob in LeftHuaPaiList)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }

                foreach (GameObject ob in RightHuaPaiList)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }

                foreach (GameObject ob in DmHuaPaiList)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }
                foreach (GameObject ob in MyLanPaiMJs.Values)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }

                foreach (GameObject ob in LeftLanPaiMJs.Values)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }

                foreach (GameObject ob in RightLanPaiMJs.Values)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }

                foreach (GameObject ob in DmLanPaiMJs.Values)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }

                foreach (GameObject ob in MyOutMJs.Values)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }

                foreach (GameObject ob in LeftPlayerOutMJs.Values)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }

                foreach (GameObject ob in RightPlayerOutMJs.Values)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }

                foreach (GameObject ob in OppositePlayerOutMJs.Values)
                {
                    ob.gameObject.renderer.material.mainTexture = Mj_Texture;

                }

            };
            //桌面换肤按钮
            UIEventListener.Get(TableTex_btn).onClick = (GameObject ob) =>
            {
                // Desk_State cycles through 1, 2 and 3, and case 3 resets it to 0, so the saved
                // state after table_green is 0. Any value above 3 on entry matches no case and
                // keeps the current Desk_Texture.
                Desk_State = Desk_State + 1;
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
                        Desk_State = 0;
                        break;

                }
                // The format matches the tile skin setting: texture name, a comma, then the state.
                PlayerPrefs.SetString("desktexture", Desk_Texture.name + "," + Desk_State.ToString());
                foreach (GameObject go in DeskObject.Values)
                {
                    // Each object in DeskObject gets the new texture immediately.
                    go.gameObject.renderer.material.mainTexture = Desk_Texture;

                }


            };

            //托管按钮
            UIEventListener.Get(Tuoguan_btn).onClick = (GameObject ob) =>
            {
                // Turning trusteeship on sends a TrusteeAction with this seat and trustee = 1
                // under codes 301 and 55. It is sent only when the user info is showing and the
                // player is ready.
                if (!IsTuoGuanIng)
                {
                    if (UIwindows.ShowUserInfo)
                    {
                        if (GlobalClass.CurrentPlayer.IsReady)
                        {

    						this.SendData(new MessageStruct.TrusteeAction() {
    							station =  (short)GlobalClass.CurrentPlayer.DeskIndex,
    							trustee = 1,
    						},301,55);
                            // When it is this seat's turn and the hand holds 2, 5, 8, 11 or 14
                            // tiles (3n + 2), TuoGuan starts with a MaJiang(0) and a 1.5 second
                            // delay.
                            if (OutCardIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
                            {
                                if (MyListMajiang.Count == 2 || MyListMajiang.Count == 5 || MyListMajiang.Count == 8 || MyListMajiang.Count == 11 || MyListMajiang.Count == 14)
                                {
                                    StartCoroutine(TuoGuan(new MaJiang(0), 1.5f, false));
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (UIwindows.ShowUserInfo)
                    {
                        // When trusteeship is already on, the same button cancels it through
                        // CancelTuoGuangHelp, again only while the user info is showing.
                        CancelTuoGuangHelp();
                    }
                }

                // Whichever branch ran, the panel closes and bBtnWindow is reset so the next
                // main-button click reopens it.
                NGUITools.SetActive(btn_window, false);
                bBtnWindow = false;
            };
        }
        // ChangeDesk runs on every non-room-change event, whether or not the panel is open.
        ChangeDesk();
        Event e = Event.current;
        // Any mouse event outside the volume slider's rect, the same rect drawn below, hides the
        // slider.
        if (Event.current.isMouse)
        {
            Rect r1 = new Rect(Screen.width - 126, 30, 26, 95);
            if (!r1.Contains(e.mousePosition))
            {
                ShowSoundslider = false;
            }
        }
        // Escape closes both the chat window and the settings window.
        if (Event.current.isKey && Event.current.keyCode == (KeyCode.Escape))
        {
            PublicChat.ShowChatWindow = false;
            Setup = false;
        }
        // In match rooms the right-click menu, invite window and horn window are not drawn at all.
        if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            RightItems.ShowRightClickItem();
            GameInvateShow.ShowInvateWindow();
            LaBaInvateShow.ShowLaBaWindow();
        }
        if (gameRank != null)
        {
            gameRank.ShowRank();
        }

        if (Setup)
        {
            // Window ID 5 draws through the Setupmenu callback, and the rect returned by
            // GUI.Window is stored back.
            SetupRect = GUI.Window(5, SetupRect, Setupmenu, string.Empty, "Setupmenu");
        }
        if (ShowSoundslider)
        {
            GUI.Label(new Rect(Screen.width - 126, 30, 26, 95), string.Empty, "volume");
            // VerticalSlider runs from 0 at the top to 1 at the bottom. Both volumes are set to 1
            // minus the value, so the top means full volume: 0.25 gives 0.75 for music and
            // effects. While the slider shows, settings are saved and applied on every event.
            AllSoundvolume = GUI.VerticalSlider(new Rect(Screen.width - 119, 32, 10, 91), AllSoundvolume, 0, 1);
            ConstString.Bgvolume = 1 - AllSoundvolume;
            ConstString.Effectvolume = 1 - AllSoundvolume;
            SaveGameSetting();
            SetGameSetting(true);
        }
        UIEventListener.Get(Main_close).onClick = (GameObject ob) =>
        {
            // The close button goes through CloseHelp rather than the exit dialogs below.
            CloseHelp();
        };
        //聊天记录按钮
        UIEventListener.Get(lliaotianjiluBtn).onPress = (GameObject ob, bool state) =>
        {
            // Chat history shows only while the button is held. Pressing opens it scrolled to the
            // bottom (value 1) and hides the icon, releasing closes it, and ToBlink is cleared
            // either way.
            ToBlink = false;
            if (state == true)
            {
                NGUITools.SetActive(ChatWindow, true);
                Common.FindChild(ChatWindow, "ScrollBar").GetComponent<UIScrollBar>().value = 1f;
                NGUITools.SetActive(liaotianjiluicon, false);
            }
            else
            {
                NGUITools.SetActive(ChatWindow, false);
            }
        };

        if (ShowExitDiag)
        {
            // Called on every event while ShowExitDiag holds. It only activates the NGUI tip and
            // rebinds its two buttons.
            qiangtuifun();

        }
        // ChatSkin applies to the public chat and message box drawn after this. The next OnGUI
        // call sets Myskin again at the top.
        GUI.skin = ChatSkin;
        if (PublicChat != null)
        {
            PublicChat.Draw();
        }
        GlobalClass.MsgBox.Show();
    }
    //退出游戏显示窗口
    void ExitWindow(int ID)
    {
        // Confirm forces the leave, restores a 1024x768 windowed resolution if the width differs,
        // and calls UserLeaveDataClear with this seat index and 4. It then drops YiQuanSai mode,
        // sets LostConnectType to 2 and returns to the hall before hiding the dialog.
        if (GUI.Button(new Rect(101, 106, 92, 33), string.Empty, "SetSure"))
        {
            ForceUserLeave();

            if (Screen.width != 1024)
            {
                Screen.SetResolution(1024, 768, false);
            }
            UserLeaveDataClear((int)GlobalClass.CurrentPlayer.DeskIndex, 4);
            if (GlobalClass.IsYiQuanSai)
            {
                GlobalClass.IsYiQuanSai = false;
            }
            LostConnectType = 2;
            BackToHall();
            ShowExitDiag = false;
        }
        if (GUI.Button(new Rect(246, 106, 92, 33), string.Empty, "SetCancel"))
        {
            // Cancel only hides the dialog and leaves the game state alone.
            ShowExitDiag = false;
        }
    }

    void qiangtuifun()
    {
        NGUITools.SetActive(QiangTuiTip, true);
        // Runs the same leave sequence as ExitWindow's confirm button without the resolution
        // reset, then hides the tip.
        UIEventListener.Get(Common.FindChild(QiangTuiTip, "tuichuButton")).onClick = (GameObject ob) =>
        {
            ForceUserLeave();
            UserLeaveDataClear((int)GlobalClass.CurrentPlayer.DeskIndex, 4);
            if (GlobalClass.IsYiQuanSai)
            {
                GlobalClass.IsYiQuanSai = false;
            }
            LostConnectType = 2;
            BackToHall();
            NGUITools.SetActive(QiangTuiTip, false);
            ShowExitDiag = false;
        };
        UIEventListener.Get(Common.FindChild(QiangTuiTip, "quxiaoButton")).onClick = (GameObject ob) =>
        {
            // Hides the tip and clears ShowExitDiag so OnGUI stops calling qiangtuifun.
            NGUITools.SetActive(QiangTuiTip, false);
            ShowExitDiag = false;
        };
    }
    //系统设置
    void Setupmenu(int windowID)
    {
        // The sliders write ConstString volumes directly, so changes take effect on the fields at
        // once. They persist only when Confirm saves them.
        ConstString.Effectvolume = GUI.HorizontalSlider(new Rect(161, 58, 84, 25), ConstString.Effectvolume, 0, 1);
        ConstString.Bgvolume = GUI.HorizontalSlider(new Rect(161, 91, 84, 25), ConstString.Bgvolume, 0, 1);
        float tempEffect = ConstString.Effectvolume;
        float tempBg = ConstString.Bgvolume;
        tempEffect = GUI.HorizontalSlider(new Rect(161, 58, 84, 25), tempEffect, 0, 1);
        tempBg = GUI.HorizontalSlider(new Rect(161, 91, 84, 25), tempBg, 0, 1);
        // Each pair of toggles acts as a radio group. GUI.Toggle returns true while its option is
        // current, so only a click on the other option changes the value.
        if (GUI.Toggle(new Rect(138, 121, 15, 15), ConstString.HumanSound, string.Empty, "SetupToggle"))
        {
            ConstString.HumanSound = true;
        }
        if (GUI.Toggle(new Rect(217, 121, 15, 15), !ConstString.HumanSound, string.Empty, "SetupToggle"))
        {
            ConstString.HumanSound = false;
        }
        if (GUI.Toggle(new Rect(138, 153, 15, 15), ConstString.ThreeDhand, string.Empty, "SetupToggle"))
        {
            ConstString.ThreeDhand = true;
        }
        if (GUI.Toggle(new Rect(217, 153, 15, 15), !ConstString.ThreeDhand, string.Empty, "SetupToggle"))
        {
            ConstString.ThreeDhand = false;
        }
        // The three quality toggles work the same way, one per ShowQualityEnum value.
        if (GUI.Toggle(new Rect(138, 186, 15, 15), ConstString.ShowQuality == ShowQualityEnum.Simple, string.Empty, "SetupToggle"))
        {
            ConstString.ShowQuality = ShowQualityEnum.Simple;
        }
        if (GUI.Toggle(new Rect(188, 186, 15, 15), ConstString.ShowQuality == ShowQualityEnum.Good, string.Empty, "SetupToggle"))
        {
            ConstString.ShowQuality = ShowQualityEnum.Good;
        }
        if (GUI.Toggle(new Rect(235, 186, 15, 15), ConstString.ShowQuality == ShowQualityEnum.Fantastic, string.Empty, "SetupToggle"))
        {
            ConstString.ShowQuality = ShowQualityEnum.Fantastic;
        }
        if (GUI.Button(new Rect(56, 232, 92, 33), string.Empty, "SetSure"))
        {
            // Saves first and then applies with SetGameSetting(true), the same pair the volume
            // slider uses.
            SaveGameSetting();
            SetGameSetting(true);
            Setup = false;
        }
        if (GUI.Button(new Rect(166, 232, 92, 33), string.Empty, "SetCancel"))
        {
            // Cancel reloads stored settings with GetGameSetting, undoing the slider and toggle
            // edits made directly on ConstString in this window.
            GetGameSetting();
            Setup = false;
        }
    }
    //截图相关
    string DesktopFile
    {
        get
        {
            // yyyyMMddHHmmss gives a 14-digit local timestamp, so two captures within the same
            // second map to the same path.
            string fileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
            string sysDir = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            // The desktop folder and file name are joined with the platform's directory separator.
            return sysDir + Path.DirectorySeparatorChar + fileName;
        }
    }
    //动态根据分辨率设置右键窗口的位置

    IEnumerator ChangeRightPos()
    {
        // The coroutine waits 0.01 seconds before reading Screen sizes.
        yield return new WaitForSeconds(0.01f);

        // posA snaps to its resting spot without sliding: Screen.width - 41 when closed,
        // Screen.width - 119 when open.
        if (flag1 == false)
        {
            posA = Screen.width - 41;
        }
        else
        {
            posA = Screen.width - 119;
        }
        // windowRect sits 100 pixels higher at any width other than 1024.
        if (Screen.width != 1024)
        {
            windowRect = new Rect(Screen.width - 286, Screen.height - 538, 233, 279);
        }
        else
        {
            windowRect = new Rect(Screen.width - 286, Screen.height - 438, 233, 279);
        }
        PublicChat.posY = Screen.height - 268;

        // The aspect ratio picks the layout. The ranges are up to 1.25 (5:4), over 1.3 to under
        // 1.5 (4:3 is about 1.333), 1.5 to under 1.6 (3:2), over 1.6 to under 1.7, and over 1.7
        // (1366x768 gives about 1.778). A ratio in no range, such as exactly 1.6 from 1280x800,
        // keeps every vector at zero.
        float width = (float)Screen.width / (float)Screen.height;
        Vector3 newVec = Vector3.zero;
        Vector3 roomTaskButton = Vector3.zero;
        Vector3 roomTaskContent = Vector3.zero;
        Vector3 liujujiabei = Vector3.zero;

        // The two animated objects are captured into locals before any wait.
        GameObject obhongdian = hongdianjiabei1;
        GameObject obliuju = liujujiabei1;

        if (width <= 1.25)
        {
            newVec = new Vector3(1.1f, 0, 0);
            Debug.Log("========================+5/4(Clone)");
            roomTaskButton = new Vector3(7.742879f, 25.7f, -36.04151f);
            roomTaskContent = new Vector3(-1.1f, 0.3f, 0);

            liujujiabei = new Vector3(-25.83018f, 21.60792f, -23.63105f);
        }
        else if (width > 1.3 && width < 1.5)
        {
            newVec = new Vector3(0, 0, 0);
            roomTaskButton = new Vector3(8.842879f, 25.39474f, -36.04151f);
            roomTaskContent = new Vector3(0, 0, 0);
          
            liujujiabei = new Vector3(-20.14689f, 21.60792f, -23.63105f);
            // LaBaTipRect is set only in the 4:3, 16:10 and 16:9 branches. Other ratios keep its
            // previous value.
            PublicChat.LaBaTipRect = new Rect(28, 534, 281, 126);
            Debug.Log("========================+4/3");
        }
        else if (width >= 1.5 && width < 1.6)
        {
            newVec = new Vector3(-2.1f, 0, 0);
            Debug.Log("========================+3/2");
            roomTaskButton = new Vector3(10.942879f, 25.7f, -36.04151f);
            roomTaskContent = new Vector3(2.1f, 0.3f, 0);
           
            liujujiabei = new Vector3(-25.83018f, 21.60792f, -23.63105f);
			
        }
        else if (width > 1.6 && width < 1.7)
        {
            newVec = new Vector3(-3.4f, 0, 0);
            roomTaskButton = new Vector3(12.242879f, 25.3f, -36.04151f);
           
            liujujiabei = new Vector3(-23.83018f, 21.60792f, -23.63105f);
            roomTaskContent = new Vector3(3.4f, -0.1f, 0);
            PublicChat.LaBaTipRect = new Rect(28, Screen.height - 236, 281, 126);
            Debug.Log("========================+16/10");
        }
        else if (width > 1.7)
        {
            newVec = new Vector3(-5.7f, 0, 0);
            Debug.Log("========================+16/9");
            roomTaskButton = new Vector3(14.5f, 25.2f, -36.04151f);
            roomTaskContent = new Vector3(5.7f, -0.2f, 0);
           
            liujujiabei = new Vector3(-25.83018f, 21.60792f, -23.63105f);
            PublicChat.LaBaTipRect = new Rect(28, Screen.height - 236, 281, 126);
        }
        // YiquanInfoObject is moved only in YiQuanSai mode.
        if(GlobalClass.IsYiQuanSai){
            YiquanInfoObject.transform.position = newVec;
        }

        // Room task parts are moved only when they exist.
        if (RoomTaskInstance.Mission_Button != null)
        {
            RoomTaskInstance.Mission_Button.transform.position = roomTaskButton;
        }
        if (RoomTaskInstance.Mission_Content != null)
        {
            RoomTaskInstance.Mission_Content.transform.position = roomTaskContent;
        }

        // If its named animation is still playing, the object is moved only after a 3.5 second
        // wait. Both objects receive the same liujujiabei position.
        if (obhongdian != null)
        {
            if (obhongdian.animation.IsPlaying("hongdiananbei"))
            {
                yield return new WaitForSeconds(3.5f);
            }
            obhongdian.transform.position = liujujiabei;
        }

        if (obliuju != null)
        {
            if (obliuju.animation.IsPlaying("liujufanbei"))
            {
                yield return new WaitForSeconds(3.5f);
            }
            obliuju.transform.position = liujujiabei;
        }

        // Activating and then deactivating both info panels recursively leaves them inactive,
        // whatever state they had before.
        PlayerInfoObject["information_float1"].SetActiveRecursively(true);
        PlayerInfoObject["information_float3"].SetActiveRecursively(true);
        PlayerInfoObject["information_float1"].SetActiveRecursively(false);
        PlayerInfoObject["information_float3"].SetActiveRecursively(false);
    }
}
