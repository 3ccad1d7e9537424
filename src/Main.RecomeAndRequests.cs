/*
 * Handles server messages for a self-drawn win, the end of a round circle, reconnection, ting
 * declarations and hand restoring, and builds the requests the player sends back. Each handler
 * turns the byte[] payload into a typed struct with DataParse.AnalysisData. It then updates state
 * shared across Main: wallet and score lists, ting flags, hand lists and seat indices. Effects,
 * sounds and the end screen run as coroutines started from the handlers. The reconnect handler
 * rebuilds the whole table from strings split by seat index, first for the local player and then
 * for each other seat. Outgoing actions are packed into ChuPaiReq or LanPaiReq and sent under main
 * code 302, with one sub code per action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static YbmjDataClass;

public partial class Main : GameParent
{
	/// <summary>
	/// Handles a self-drawn win and ends the hand. It first locks input and the table state, then
	/// parses the result lists and writes the wallet changes to chat and the public message. It
	/// records gang counts, plays effects and sound, and finally schedules GameOver after a delay
	/// that depends on the winner's ting state.
	/// </summary>
	public void ZiMoEnd(object message)
	{
		HuPaiEnd hu = DataParse.AnalysisData<HuPaiEnd>((byte[])message);
		Debug.Log("自摸1————————————");
		SetShouPaiDown();
		SetAllButtonEnable();
		TuoGuangButton.active = false;
		// Both result lists are cleared before being refilled, so they hold only this hand's
		// values and can be indexed by desk index further down.
		endpointList.Clear();
		endwalletList.Clear();
		gameStatus = GameStatus.Ending;
		Debug.Log("自摸122222222————————————");
		UIwindows.ShowUserInfo = false;
		// otherSpList is cut to at most its first 168 characters before HuPaiShow reads it.
		if (hu.otherSpList.Length > 168)
		{
			hu.otherSpList = hu.otherSpList.Substring(0, 168);
		}
		// A failure while showing the other hands is only logged, so the scoring, sound and
		// GameOver steps below still run.
		try
		{
			Debug.Log("自摸——————————hu.otherSpLis——" + hu.otherSpList + "===hu.otherSpList.Length==" + hu.otherSpList.Length);
			HuPaiShow(hu.otherSpList, false, hu.wDeskStation);
		}
		catch (Exception ex)
		{
			Debug.Log("==Exception===" + ex);
		}
		MaJiang hunMj = new MaJiang(hu.laiZi);
		List<MaJiang> spList = StringToMaJiangList(hu.spList);
		List<MaJiang> lpList = StringToMaJiangList(hu.lpList);
		this.fanXings = StringToIntList(hu.fanNames);
		Debug.Log("自摸——————————hu.fanNames——" + hu.fanNames);
		this.fanShus = StringToIntList(hu.fanNums);
		Debug.Log("自摸——————————hu.fanNums——" + hu.fanNums);
		// Multiplies every fan count into AllFanShu, which is not reset here. With fan counts 2
		// and 3 it is multiplied by 6.
		foreach (int num in this.fanShus)
		{
			AllFanShu *= num;
		}
		this.endpointList.AddRange(StringToIntList(hu.changPoint));
		Debug.Log("自摸——————————hu.changPoint——" + hu.changPoint);
		this.endwalletList.AddRange(StringToIntList(hu.changeWallet));
		Debug.Log("自摸——————————hu.changeWallet——" + hu.changeWallet);
		string message2 = string.Empty;
		// Each entry of endwalletList is read by a player's DeskIndex, so the server list must
		// have an entry for every seat index in use. These four strings are the unsigned defaults
		// for the chat lines.
		string winStr = this.endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex].ToString();
		string leftStr = this.endwalletList[(int)this.LeftPlayer.DeskIndex].ToString();
		string dmStr = this.endwalletList[(int)this.DmPlayer.DeskIndex].ToString();
		string rightStr = this.endwalletList[(int)this.RightPlayer.DeskIndex].ToString();
		// In a normal room the players' nicknames are shown. In a match room the public message
		// shows 玩家 plus the seat direction number instead, and the chat lines show only the local
		// player's nickname.
		if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
		{
			try
			{
				message2 = string.Concat(new string[]
				{
					GlobalClass.CurrentPlayer.NickName,
					" : ",
					this.endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex].ToString(),
					"     ",
					this.LeftPlayer.NickName,
					" : ",
					this.endwalletList[(int)this.LeftPlayer.DeskIndex].ToString(),
					"    ",
					this.DmPlayer.NickName,
					" : ",
					this.endwalletList[(int)this.DmPlayer.DeskIndex].ToString(),
					"     ",
					this.RightPlayer.NickName,
					" : ",
					this.endwalletList[(int)this.RightPlayer.DeskIndex].ToString()
				});
				// Positive changes get an explicit plus sign. A change of 30 shows as +30, while
				// -10 and 0 keep their plain ToString form.
				if (this.endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex] > 0)
				{
					winStr = "+" + this.endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex];
				}
				if (this.endwalletList[(int)this.LeftPlayer.DeskIndex] > 0)
				{
					leftStr = "+" + this.endwalletList[(int)this.LeftPlayer.DeskIndex];
				}
				if (this.endwalletList[(int)this.DmPlayer.DeskIndex] > 0)
				{
					dmStr = "+" + this.endwalletList[(int)this.DmPlayer.DeskIndex];
				}
				if (this.endwalletList[(int)this.RightPlayer.DeskIndex] > 0)
				{
					rightStr = "+" + this.endwalletList[(int)this.RightPlayer.DeskIndex];
				}
				// The [00ffff] and [-] markers wrap each line in one colour for the UITextList.
				// Two players go on each line, followed by an empty line as a spacer.
				base.ChatArea_Game.GetComponent<UITextList>().Add(string.Concat(new string[]
				{
					"[00ffff]",
					GlobalClass.CurrentPlayer.NickName,
					" : ",
					winStr,
					"          ",
					this.LeftPlayer.NickName,
					" : ",
					leftStr,
					"[-]"
				}));
				base.ChatArea_Game.GetComponent<UITextList>().Add(string.Concat(new string[]
				{
					"[00ffff]",
					this.DmPlayer.NickName,
					" : ",
					dmStr,
					"          ",
					this.RightPlayer.NickName,
					" : ",
					rightStr,
					"[-]"
				}));
				base.ChatArea_Game.GetComponent<UITextList>().Add(string.Empty);
			}
			catch (Exception ex2)
			{
				Debug.Log("=Exception==" + ex2);
			}
		}
		else
		{
			try
			{
				message2 = string.Concat(new object[]
				{
					GlobalClass.CurrentPlayer.NickName,
					" : ",
					this.endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex].ToString(),
					"     玩家",
					(int)this.LeftPlayer.DeskDirection,
					" : ",
					this.endwalletList[(int)this.LeftPlayer.DeskIndex].ToString(),
					"    玩家",
					(int)this.DmPlayer.DeskDirection,
					" : ",
					this.endwalletList[(int)this.DmPlayer.DeskIndex].ToString(),
					"     玩家",
					(int)this.RightPlayer.DeskDirection,
					" : ",
					this.endwalletList[(int)this.RightPlayer.DeskIndex].ToString()
				});
				base.ChatArea_Game.GetComponent<UITextList>().Add(string.Concat(new string[]
				{
					"[00ffff]",
					GlobalClass.CurrentPlayer.NickName,
					" : ",
					winStr,
					"          玩家 : ",
					leftStr,
					"[-]"
				}));
				base.ChatArea_Game.GetComponent<UITextList>().Add(string.Concat(new string[]
				{
					"[00ffff]玩家 : ",
					dmStr,
					"          玩家 : ",
					rightStr,
					"[-]"
				}));
				base.ChatArea_Game.GetComponent<UITextList>().Add(string.Empty);
			}
			catch (Exception ex3)
			{
				Debug.Log("=Exception==" + ex3);
			}
		}
		PublicChat.AddPublicJiesuanMessage(message2);
		int huDeskIndex = hu.wDeskStation;
		int huPlayerDeskIndex = hu.lDeskStation;
		// Each character of the gang count strings becomes one byte through CharArrayToByteList
		// and is appended to minggang and angang. Nothing clears these lists here.
		this.minggang.AddRange(CharArrayToByteList(hu.mingGangNum.ToCharArray()));
		Debug.Log("自摸——————————hu.mingGangNum——" + hu.mingGangNum);
		this.angang.AddRange(CharArrayToByteList(hu.anGangNum.ToCharArray()));
		Debug.Log("自摸——————————hu.anGangNum——" + hu.anGangNum);
		ShowAnGangNum(hu.anGangListStr);
		Debug.Log("自摸——————————hu.anGangListStr——" + hu.anGangListStr);
		this.WinDeskindex = huDeskIndex;
		// The winner's desk index is converted to a screen direction, which selects the seat for
		// the tile reveal, the flash and the win effect.
		DeskDircetion huPlayerDeskDir = getPlayerDirection(huDeskIndex);
		KouTingQiPai(huPlayerDeskDir);
		EnableTimer();
		SetAllButtonEnable();
		StartCoroutine(LanPaiTishiFlash("zimo", huPlayerDeskDir));
		this.TishiMusicObject.audio.PlayOneShot(this.TishiMusicClip["tinghu"]);
		this.BGMusicObject.audio.Stop();
		if (ConstString.HumanSound)
		{
			PlayerAction curAction = PlayerAction.自摸;
			PlayerActionSound(curAction, huDeskIndex);
			this.BGMusicObject.audio.Stop();
		}
		// The local player is recorded as the last player to discard.
		this.LastOutPlayerDeskIndex = (int)GlobalClass.CurrentPlayer.DeskIndex;
		StartCoroutine(ZiMoTeXiao(huPlayerDeskDir, spList, hunMj, huDeskIndex));
		// FanPai receives the raw message and a 3 second value alongside the winner's desk index.
		StartCoroutine(FanPai(huDeskIndex, 3f, message, false));
		bool isShowTingImg = false;
		// The longer end delay is used only when the winner is in ting. The local player needs
		// only IsTingPaiIng, while any other seat also needs to be not in piao-ting.
		if (this.IsTingPaiIng || this.DmPlayerTingPai || this.LeftPlayerTingPai || this.RightPlayerTingPai)
		{
			switch (huPlayerDeskDir)
			{
			case DeskDircetion.当前:
				if (this.IsTingPaiIng)
				{
					isShowTingImg = true;
				}
				break;
			case DeskDircetion.右边:
				if (this.RightPlayerTingPai && !rightPlayerPiaoTing)
				{
					isShowTingImg = true;
				}
				break;
			case DeskDircetion.对面:
				if (this.DmPlayerTingPai && !this.DmPlayerPiaoTing)
				{
					isShowTingImg = true;
				}
				break;
			case DeskDircetion.左边:
				if (this.LeftPlayerTingPai && !this.leftPlayerPiaoTing)
				{
					isShowTingImg = true;
				}
				break;
			}
		}
		if (hu.otherSpList == string.Empty)
		{
			HuPaiEnd h = DataParse.AnalysisData<HuPaiEnd>((byte[])message);
			HuPaiShow(h.otherSpList, false, h.wDeskStation);
			Debug.Log("自摸——————————hu1.otherSpLis——" + h.otherSpList + "==hu1.otherSpList.Length==" + h.otherSpList.Length);
		}
		if (isShowTingImg)
		{
			// With the ting image the result screen waits 7 seconds instead of 5.
			StartCoroutine(GameOver(spList, lpList, hunMj, huDeskIndex, huPlayerDeskIndex, 7f, true));
		}
		else
		{
			StartCoroutine(GameOver(spList, lpList, hunMj, huDeskIndex, huPlayerDeskIndex, 5f, true));
		}
		// Hides every player info panel once the end sequence has been scheduled.
		foreach (GameObject playerInfo in this.PlayerInfoObject.Values)
		{
			playerInfo.active = false;
		}
	}

	/// <summary>
	/// Stores circle results as four lists, one per message index 0 to 3. Each list holds seven
	/// values in this fixed order: crank, wlchip, wlwallet, exper, lottery, level, deskStation.
	/// Code reading them must index by that position.
	/// </summary>
	public void CircleEnd(object message)
	{
		IsCircleEnd = true;
		CircleEnd circleEndMsg = DataParse.AnalysisData<CircleEnd>((byte[])message);
		// Fresh lists are created each time, so results from an earlier circle are never mixed in.
		FirstPlayer = new List<int>();
		SecondPlayer = new List<int>();
		ThirdPlayer = new List<int>();
		ForthPlayer = new List<int>();
		for (int i = 0; i < 4; i++)
		{
			switch (i)
			{
			case 0:
				FirstPlayer.Add(circleEndMsg.crank[i]);
				FirstPlayer.Add(circleEndMsg.wlchip[i]);
				FirstPlayer.Add(circleEndMsg.wlwallet[i]);
				FirstPlayer.Add(circleEndMsg.exper[i]);
				FirstPlayer.Add(circleEndMsg.lottery[i]);
				FirstPlayer.Add(circleEndMsg.level[i]);
				FirstPlayer.Add(circleEndMsg.deskStation[i]);
				break;
			case 1:
				SecondPlayer.Add(circleEndMsg.crank[i]);
				SecondPlayer.Add(circleEndMsg.wlchip[i]);
				SecondPlayer.Add(circleEndMsg.wlwallet[i]);
				SecondPlayer.Add(circleEndMsg.exper[i]);
				SecondPlayer.Add(circleEndMsg.lottery[i]);
				SecondPlayer.Add(circleEndMsg.level[i]);
				SecondPlayer.Add(circleEndMsg.deskStation[i]);
				break;
			case 2:
				ThirdPlayer.Add(circleEndMsg.crank[i]);
				ThirdPlayer.Add(circleEndMsg.wlchip[i]);
				ThirdPlayer.Add(circleEndMsg.wlwallet[i]);
				ThirdPlayer.Add(circleEndMsg.exper[i]);
				ThirdPlayer.Add(circleEndMsg.lottery[i]);
				ThirdPlayer.Add(circleEndMsg.level[i]);
				ThirdPlayer.Add(circleEndMsg.deskStation[i]);
				break;
			case 3:
				ForthPlayer.Add(circleEndMsg.crank[i]);
				ForthPlayer.Add(circleEndMsg.wlchip[i]);
				ForthPlayer.Add(circleEndMsg.wlwallet[i]);
				ForthPlayer.Add(circleEndMsg.exper[i]);
				ForthPlayer.Add(circleEndMsg.lottery[i]);
				ForthPlayer.Add(circleEndMsg.level[i]);
				ForthPlayer.Add(circleEndMsg.deskStation[i]);
				break;
			}
		}
	}

	/// <summary>
	/// Rebuilds the table after a reconnect. Status 0 or 5 puts the game back in the waiting state
	/// and only restores the seated users. Any other status restores the turn, the wall, the
	/// discards, the melds, the hands and the ting state for all four seats, then calls
	/// SetGameState. Both paths end by resetting the seat lights and colours and clearing
	/// bGameReConnect.
	/// </summary>
	public void RecomeInfo(object message)
	{
		Common.Log("===========================断线重连===");
		ReconnectInfo recomnInfo = DataParse.AnalysisData<ReconnectInfo>((byte[])message);
		Common.Log("===========================断线重连状态：" + recomnInfo.gamestatus + "=====bGameReConnect=====" + bGameReConnect);
		GlobalClass.IsReconnect = false;
		GlobalClass.isduanxian = true;
		Debug.Log("XXXX currenPlayIndex:" + recomnInfo.currenPlayIndex + "_gamestatus:" + recomnInfo.gamestatus + " _shaizi:" + recomnInfo.shaizi + " _waittime" + recomnInfo.waittime + " _leftnum" + recomnInfo.leftnum + " _lastmj:" + recomnInfo.lastmj + " _myDeskIndex:" + recomnInfo.myDeskIndex + " _liancount:" + recomnInfo.liancount + " _eastIndex:" + recomnInfo.eastIndex + " _zhuangIndex" + recomnInfo.zhuangIndex + " _mymjs:" + recomnInfo.mymjs + " _outmjs:" + recomnInfo.outmjs + " _lanpaimjs:" + recomnInfo.lanpaimjs + " _lanpais:" + recomnInfo.lanpais);
		int gameStatus = recomnInfo.gamestatus;
		int role3dIndex = recomnInfo.myDeskIndex;
		// On a reconnect within a running scene, all existing tile objects and the current data
		// are removed first, so the restored tiles are not added on top of the old ones.
		if (bGameReConnect)
		{
			List<GameObject> allMahjongs = new List<GameObject>();
			allMahjongs.AddRange(GetAllMJGameObject());
			DestroyMj(allMahjongs);
			ClearData();
		}
		if (gameStatus == 0 || gameStatus == 5)
		{
			base.gameStatus = GameStatus.Waiting;
			GlobalClass.CurrentPlayer.DeskIndex = (DeskPosition)role3dIndex;
			GlobalClass.CurrentPlayer.DeskDirection = getPlayerDirection(role3dIndex);
			// The local user info is added only when the scene was not already in use, which
			// avoids a duplicate entry.
			if (!bGameReConnect)
			{
				AddUserInfo(GlobalClass.CurrentPlayer);
			}
			ClientDeskInfo desk = GlobalClass.RoomDeskList[GlobalClass.Src_DeskNum];
			// Adds the other three seats from the room's desk list, skipping the local player's
			// own index.
			for (int i = 0; i < 4; i++)
			{
				if (i == role3dIndex)
				{
					continue;
				}
				switch (i)
				{
				case 0:
					AddUserInfo(desk.UserList[0]);
					break;
				case 1:
					AddUserInfo(desk.UserList[1]);
					break;
				case 2:
					AddUserInfo(desk.UserList[2]);
					break;
				case 3:
					AddUserInfo(desk.UserList[3]);
					break;
				}
			}
			if (!GlobalClass.IsYiQuanSai)
			{
				StartCoroutine(ContinueButton(0.7f));
			}
		}
		else
		{
			base.gameStatus = GameStatus.Gameing;
			OutCardIndex = recomnInfo.currenPlayIndex;
			// The local player may discard only when the server's current index is their own seat.
			if (OutCardIndex == role3dIndex)
			{
				CanOutCard = true;
			}
			// Uses the seat before the current one as the last discarder, wrapping around. A
			// current index of 2 gives 1, and 0 gives 3.
			this.LastOutPlayerDeskIndex = OutCardIndex - 1;
			if (this.LastOutPlayerDeskIndex < 0)
			{
				this.LastOutPlayerDeskIndex = 3;
			}
			ShaiZiNum = recomnInfo.shaizi;
			int waittime = recomnInfo.waittime;
			PaiQiangNum = recomnInfo.leftnum;
			int liancount = 0;
			this.LastPlayerOutMj = new MaJiang(recomnInfo.lastmj);
			if (GlobalClass.IsYiQuanSai)
			{
				liancount = recomnInfo.liancount;
			}
			this.EastDeskIndex = recomnInfo.eastIndex;
			this.ZhuangJiaIndex = recomnInfo.zhuangIndex;
			string mymjs = recomnInfo.mymjs;
			string[] outMjsArray = new string[4];
			// Removes the '\0' characters that new char[1] supplies to Trim, then whitespace, then
			// splits on '|'. Each non-empty part has the form seat:tiles, so "0:aa|2:bb" fills
			// slots 0 and 2 and leaves the other slots null.
			string[] orders = new string(recomnInfo.outmjs.ToCharArray()).Trim(new char[1]).Trim().Split(new char[]
			{
				'|'
			});
			for (int j = 0; j < orders.Length; j++)
			{
				if (orders[j].Length > 0)
				{
					string[] outMj = orders[j].Split(new char[]
					{
						':'
					});
					outMjsArray[int.Parse(outMj[0])] = outMj[1];
				}
			}
			string[] outdesklanpaimjsArray = new string[4];
			// Meld tiles use the same seat:tiles format. Parts with an empty seat number are
			// skipped.
			string[] ArraydesklanpaiMj = new string(recomnInfo.lanpaimjs.ToCharArray()).Trim(new char[1]).Trim().Split(new char[]
			{
				'|'
			});
			for (int k = 0; k < ArraydesklanpaiMj.Length; k++)
			{
				if (ArraydesklanpaiMj[k].Length > 0)
				{
					string[] desklanpaiMj = ArraydesklanpaiMj[k].Split(new char[]
					{
						':'
					});
					if (desklanpaiMj[0].Length > 0)
					{
						outdesklanpaimjsArray[int.Parse(desklanpaiMj[0])] = desklanpaiMj[1];
					}
				}
			}
			// The istings and ispiaoting lists are read by seat index. A ting flag of 1 or a
			// piao-ting value other than -1 for the local seat turns on auto play and marks slot 0
			// of the ting helper arrays.
			IsTingPaiIng = StringToIntList(recomnInfo.istings)[role3dIndex] == 1;
			if (StringToIntList(recomnInfo.ispiaoting)[role3dIndex] != -1)
			{
				PiaoTingIngType = StringToIntList(recomnInfo.ispiaoting)[role3dIndex];
			}
			if (IsTingPaiIng || PiaoTingIngType != -1)
			{
				IsTuoGuanIng = true;
				KouTingHelp2[0] = false;
				KouTingHelp[0] = 2;
			}
			Dictionary<int, int> myLanPaiPaiXing = new Dictionary<int, int>();
			string[] deskLanpai = new string[4];
			// Meld types are grouped by seat with '%' and split by item with '|'. The first two
			// characters of an item are the key and its fourth character is the value, so "12x3"
			// maps 12 to 3. Only the first item with a given key is kept.
			string[] deskArray = new string(recomnInfo.lanpais.ToCharArray()).Trim(new char[1]).Trim().Split(new char[]
			{
				'%'
			});
			for (int l = 0; l < deskArray.Length; l++)
			{
				if (deskArray[l].Length > 0)
				{
					string[] item = deskArray[l].Split(new char[]
					{
						':'
					});
					if (item[0].Length > 0)
					{
						deskLanpai[int.Parse(item[0])] = item[1];
					}
				}
			}
			if (deskLanpai[role3dIndex].Length > 0)
			{
				string[] currentDeskLanPai = deskLanpai[role3dIndex].Split(new char[]
				{
					'|'
				});
				foreach (string lanpaiItem in currentDeskLanPai)
				{
					if (lanpaiItem.Length > 0 && !myLanPaiPaiXing.ContainsKey(int.Parse(lanpaiItem.Substring(0, 2))))
					{
						myLanPaiPaiXing.Add(int.Parse(lanpaiItem.Substring(0, 2)), int.Parse(lanpaiItem.Substring(3, 1)));
					}
				}
			}
			Dictionary<int, string> desklanpaiIndex = new Dictionary<int, string>();
			string desklanpaiIndexArrayString = recomnInfo.lanpaiIndex;
			// Parses "seat:string" pairs split on '|' into desklanpaiIndex. Every part must
			// contain a ':' and a numeric seat, and a repeated seat makes Dictionary.Add throw.
			if (!string.IsNullOrEmpty(desklanpaiIndexArrayString))
			{
				string[] desklanpaiIndexArray = desklanpaiIndexArrayString.Split(new char[]
				{
					'|'
				});
				if (desklanpaiIndexArray.Length > 0)
				{
					foreach (string item2 in desklanpaiIndexArray)
					{
						string[] deskLanpaiIndex = item2.Split(new char[]
						{
							':'
						});
						desklanpaiIndex.Add(int.Parse(deskLanpaiIndex[0]), deskLanpaiIndex[1]);
					}
				}
			}
			GlobalClass.CurrentPlayer.IsReady = true;
			GlobalClass.CurrentPlayer.DeskIndex = (DeskPosition)role3dIndex;
			GlobalClass.CurrentPlayer.DeskDirection = getPlayerDirection(role3dIndex);
			if (!bGameReConnect)
			{
				AddUserInfo(GlobalClass.CurrentPlayer);
			}
			// An empty string is used when the server sent no order entry for this seat.
			string orderMaJiangListString2 = string.Empty;
			if (desklanpaiIndex.ContainsKey((int)GlobalClass.CurrentPlayer.DeskIndex))
			{
				orderMaJiangListString2 = desklanpaiIndex[(int)GlobalClass.CurrentPlayer.DeskIndex];
			}
			// The local seat is restored first: discards, then the hand from mymjs, then melds
			// with this seat's types. The other seats follow in the loop below.
			RecovertOutPai(DeskDircetion.当前, outMjsArray[role3dIndex], orderMaJiangListString2);
			RecoverMyShouPai(mymjs);
			JieXiLanPai(outdesklanpaimjsArray[role3dIndex], DeskDircetion.当前, (int)GlobalClass.CurrentPlayer.DeskIndex, myLanPaiPaiXing);
			if (StringToIntList(recomnInfo.ispiaoting)[role3dIndex] != -1)
			{
				StartCoroutine(MianPianAnimation(getPlayerDirection(role3dIndex), 0.1f, StringToIntList(recomnInfo.ispiaoting)[role3dIndex]));
			}
			ClientDeskInfo desk2 = GlobalClass.RoomDeskList[GlobalClass.Src_DeskNum];
			for (int i = 0; i < 4; i++)
			{
				if (i == role3dIndex)
				{
					continue;
				}
				switch (i)
				{
				case 0:
					AddUserInfo(desk2.UserList[0]);
					break;
				case 1:
					AddUserInfo(desk2.UserList[1]);
					break;
				case 2:
					AddUserInfo(desk2.UserList[2]);
					break;
				case 3:
					AddUserInfo(desk2.UserList[3]);
					break;
				}
				// Other seats only need a tile count, because their hand tiles are restored face
				// down by count.
				int shouPaiCount = StringToIntList(recomnInfo.spcounts)[i];
				DeskDircetion curDeskDir = getPlayerDirection(i);
				string orderMaJiangListString = string.Empty;
				if (desklanpaiIndex.ContainsKey(i))
				{
					orderMaJiangListString = desklanpaiIndex[i];
				}
				RecovertOutPai(curDeskDir, outMjsArray[i], orderMaJiangListString);
				RecoverShouPai(shouPaiCount, curDeskDir);
				// The meld type dictionary is reused for each seat, so it is cleared before being
				// filled again.
				myLanPaiPaiXing.Clear();
				if (deskLanpai[i].Length > 2)
				{
					string[] currentDeskLanPai2 = deskLanpai[i].Split(new char[]
					{
						'|'
					});
					foreach (string lanpaiItem2 in currentDeskLanPai2)
					{
						if (lanpaiItem2.Length > 0 && !myLanPaiPaiXing.ContainsKey(int.Parse(lanpaiItem2.Substring(0, 2))))
						{
							myLanPaiPaiXing.Add(int.Parse(lanpaiItem2.Substring(0, 2)), int.Parse(lanpaiItem2.Substring(3, 1)));
						}
					}
				}
				Debug.Log("======StringToIntList(msg.ispiaoting)[i]=====" + StringToIntList(recomnInfo.ispiaoting)[i] + "===i==" + i);
				JieXiLanPai(outdesklanpaimjsArray[i], curDeskDir, i, myLanPaiPaiXing);
				// Seats that are neither in ting nor in piao-ting are done at this point. The rest
				// get the ting marker and, for the right, opposite and left seats, their hand
				// tiles turned.
				if (StringToIntList(recomnInfo.istings)[i] != 1 && StringToIntList(recomnInfo.ispiaoting)[i] == -1)
				{
					continue;
				}
				// Any piao-ting value other than 255 marks the seat in piao-ting mode and plays
				// the face animation with that value.
				if (StringToIntList(recomnInfo.ispiaoting)[i] != 255)
				{
					SetPlayerTing(curDeskDir, false, StringToIntList(recomnInfo.ispiaoting)[i]);
					StartCoroutine(MianPianAnimation(getPlayerDirection(i), 0.1f, StringToIntList(recomnInfo.ispiaoting)[i]));
					Debug.Log("===1111111======i==" + i);
				}
				if (StringToIntList(recomnInfo.istings)[i] == 1)
				{
					SetPlayerTing(curDeskDir);
				}
				switch (curDeskDir)
				{
				case DeskDircetion.当前:
					continue;
				// Slots 1, 2 and 3 of the ting helper arrays belong to the right, opposite and
				// left seats. Each seat's hand tiles are turned to 90, 180 or 270 degrees around
				// the y axis.
				case DeskDircetion.右边:
					KouTingHelp2[1] = false;
					KouTingHelp[1] = 2;
					MyRotation.eulerAngles = new Vector3(0f, 90f, 0f);
					{
						foreach (GameObject rightShouPai in RightShouPai)
						{
							rightShouPai.transform.rotation = MyRotation;
						}
						break;
					}
				case DeskDircetion.对面:
					KouTingHelp2[2] = false;
					KouTingHelp[2] = 2;
					MyRotation.eulerAngles = new Vector3(0f, 180f, 0f);
					{
						foreach (GameObject dmShouPai in DmShouPai)
						{
							dmShouPai.transform.rotation = MyRotation;
						}
						break;
					}
				case DeskDircetion.左边:
					KouTingHelp2[3] = false;
					KouTingHelp[3] = 2;
					MyRotation.eulerAngles = new Vector3(0f, 270f, 0f);
					{
						foreach (GameObject leftShouPai in LeftShouPai)
						{
							leftShouPai.transform.rotation = MyRotation;
						}
						break;
					}
				}
			}
			// The dealer user is looked up only after every seat has been added, and the wall is
			// rebuilt before SetGameState applies the status and wait time.
			ZhuangjiaUser = GetUserByDeskIndex(ZhuangJiaIndex);
			RecoverPaiQaing();
			SetGameState(gameStatus, waittime, liancount);
		}
		// Resets all four seat lights whichever status path was taken.
		for (int i = 0; i < 4; i++)
		{
			LightColor(i, true);
		}
		if (ConstString.ThreeDhand)
		{
			ShowHandSkin();
		}
		StartCoroutine(RecoverNormalColor(0f));
		StartCoroutine(HongDianJiaBei(2));
		// Clearing the flag makes the next RecomeInfo act as a first join unless the flag is set
		// again.
		bGameReConnect = false;
	}

	/// <summary>
	/// On a failed reconnect the player leaves to the YbmjRoom scene.
	/// </summary>
	public void RecomeFail(object message)
	{
		Common.Log("断线重连失败==================");
		ProcessQuit(ref ShowExitDiag, "YbmjRoom", false);
	}

	/// <summary>
	/// Handles a ting announcement, acting only when type is 1. It stops the ting timer and sends
	/// the local player's pending discard. It then flashes the label chosen by piaoTingType, where
	/// values 0 to 4 select combined labels and any other value the plain one.
	/// </summary>
	public void KouTing(object message)
	{
		Debug.Log("================听牌消息=========111111=========");
		TingPai kouTing = DataParse.AnalysisData<TingPai>((byte[])message);
		int desk = kouTing.deskStation;
		if (kouTing.type == 1)
		{
			if (TingPaiTimer != null)
			{
				TingPaiTimer.RequestStop();
			}
			if (desk == (int)GlobalClass.CurrentPlayer.DeskIndex)
			{
				// Passes one more than the current hand count, unlike the two-argument overload,
				// which sends the count as it is.
				MyOutMJAction(JustOutMaJiang, false, MyListMajiang.Count + 1);
			}
			if (kouTing.piaoTingType == 0)
			{
				StartCoroutine(LanPaiTishiFlash("qingyisekouting", getPlayerDirection(desk)));
			}
			else if (kouTing.piaoTingType == 1)
			{
				StartCoroutine(LanPaiTishiFlash("hunyisekouting", getPlayerDirection(desk)));
			}
			else if (kouTing.piaoTingType == 2)
			{
				StartCoroutine(LanPaiTishiFlash("piaokouting", getPlayerDirection(desk)));
			}
			else if (kouTing.piaoTingType == 3)
			{
				StartCoroutine(LanPaiTishiFlash("qingyisepiaokouting", getPlayerDirection(desk)));
			}
			else if (kouTing.piaoTingType == 4)
			{
				StartCoroutine(LanPaiTishiFlash("hunyisepiaokouting", getPlayerDirection(desk)));
			}
			else
			{
				StartCoroutine(LanPaiTishiFlash("kouting", getPlayerDirection(desk)));
			}
			Common.Log("=======================扣听type================is" + kouTing.piaoTingType);
			// A piaoTingType of 255 skips the face animation and leaves PiaoTingIngType unchanged.
			// Only the local seat stores the type.
			if (kouTing.piaoTingType != 255)
			{
				if (desk == (int)GlobalClass.CurrentPlayer.DeskIndex)
				{
					PiaoTingIngType = kouTing.piaoTingType;
				}
				StartCoroutine(MianPianAnimation(getPlayerDirection(desk), 0.1f, kouTing.piaoTingType));
			}
			if (ConstString.HumanSound)
			{
				PlayerAction curAction = PlayerAction.听牌;
				PlayerActionSound(curAction, desk);
			}
			// Swaps the background music for one of the numbered tingpai clips chosen at random,
			// then plays it.
			this.BGMusicObject.audio.clip = this.BGClip["tingpai" + (int)UnityEngine.Random.Range(1f, 4f)];
			this.BGMusicObject.audio.Play();
			StartCoroutine(PengSound());
			SetPlayerTing(getPlayerDirection(desk));
		}
	}

	/// <summary>
	/// Handles a piao-ting announcement. It runs the same timer, discard, sound and music steps as
	/// KouTing, but without a type gate. Types 0 to 4 pick the flash label, and other types get no
	/// flash, though the animation and ting marker still run with the raw type.
	/// </summary>
	public void PiaoTing(object message)
	{
		Debug.Log("================听牌消息=========111111=========");
		PiaoTing piaoTing = DataParse.AnalysisData<PiaoTing>((byte[])message);
		int desk = piaoTing.deskStation;
		if (TingPaiTimer != null)
		{
			TingPaiTimer.RequestStop();
		}
		if (desk == (int)GlobalClass.CurrentPlayer.DeskIndex)
		{
			MyOutMJAction(JustOutMaJiang, false, MyListMajiang.Count + 1);
		}
		if (piaoTing.type == 0)
		{
			StartCoroutine(LanPaiTishiFlash("qingyise", getPlayerDirection(desk)));
		}
		else if (piaoTing.type == 1)
		{
			StartCoroutine(LanPaiTishiFlash("hunyise", getPlayerDirection(desk)));
		}
		else if (piaoTing.type == 2)
		{
			StartCoroutine(LanPaiTishiFlash("piao", getPlayerDirection(desk)));
		}
		else if (piaoTing.type == 3)
		{
			StartCoroutine(LanPaiTishiFlash("qingyisepiao", getPlayerDirection(desk)));
		}
		else if (piaoTing.type == 4)
		{
			StartCoroutine(LanPaiTishiFlash("hunyisepiao", getPlayerDirection(desk)));
		}
		if (ConstString.HumanSound)
		{
			PlayerAction curAction = PlayerAction.听牌;
			PlayerActionSound(curAction, desk);
		}
		StartCoroutine(MianPianAnimation(getPlayerDirection(desk), 0.1f, piaoTing.type));
		this.BGMusicObject.audio.clip = this.BGClip["tingpai" + (int)UnityEngine.Random.Range(1f, 4f)];
		this.BGMusicObject.audio.Play();
		StartCoroutine(PengSound());
		SetPlayerTing(getPlayerDirection(desk), false, (int)piaoTing.type);
	}

	/// <summary>
	/// Replaces the local hand with the server's comma-separated tile list. Empty or non-numeric
	/// entries are dropped, so "11,,x,12" gives two tiles. The hand is then sorted and discarding
	/// is allowed again.
	/// </summary>
	public void RestoreShouPai(object message)
	{
		PaiData paiMsg = DataParse.AnalysisData<PaiData>((byte[])message);
		Debug.Log("重新恢复手牌-------------------------------");
		string[] mjNums = paiMsg.mjList.Split(',');
		List<MaJiang> mj = new List<MaJiang>();
		for (int i = 0; i < mjNums.Length; i++)
		{
			int num = 0;
			if (mjNums[i].Length > 0 && int.TryParse(mjNums[i], out num))
			{
				mj.Add(new MaJiang(num));
			}
		}
		CanOutCard = true;
		MyListMajiang.Clear();
		MyListMajiang.AddRange(mj);
		ShouPaiPaiXu(false);
	}

	public void MyOutMJAction(MaJiang mj, bool isTimeUp)
	{
		MyOutMJAction(mj, isTimeUp, MyListMajiang.Count);
	}

	/// <summary>
	/// Sends a discard under sub code 1 with the tile, the hand count truncated to a byte, and a
	/// flag that is 1 when the time ran out. The local seat is recorded as the last discarder
	/// before sending.
	/// </summary>
	public void MyOutMJAction(MaJiang mj, bool isTimeUp, int shouCount)
	{
		this.LastOutPlayerDeskIndex = (int)GlobalClass.CurrentPlayer.DeskIndex;
		ChuPaiReq outMj = default(ChuPaiReq);
		outMj.mjNum = mj.ToByte();
		outMj.mjCount = (byte)shouCount;
		outMj.isTimeUp = (byte)((!isTimeUp) ? 0 : 1);
		SendData(outMj, 302, 1);
	}

	/// <summary>
	/// Sub codes 2 to 6 under main code 302 separate the meld actions. Pong and the first exposed
	/// kong send an empty LanPaiReq, so the sub code is all that tells them apart.
	/// </summary>
	public void ChiPaiAction(MaJiang mj1, MaJiang mj2)
	{
		LanPaiReq chiPai = default(LanPaiReq);
		chiPai.mjNum1 = mj1.ToByte();
		chiPai.mjNum2 = mj2.ToByte();
		SendData(chiPai, 302, 2);
	}

	private void PengPaiAction()
	{
		LanPaiReq pengPai = default(LanPaiReq);
		SendData(pengPai, 302, 3);
	}

	private void MingGangPaiActionOne()
	{
		LanPaiReq mingGang = default(LanPaiReq);
		SendData(mingGang, 302, 4);
	}

	public void MingGangPaiActionTwo(MaJiang mj)
	{
		LanPaiReq mingGang = default(LanPaiReq);
		mingGang.mjNum1 = mj.ToByte();
		SendData(mingGang, 302, 5);
	}

	/// <summary>
	/// Coroutine form of MingGangPaiActionTwo that waits the given number of seconds before sending
	/// the same sub code 5 request.
	/// </summary>
	public IEnumerator MingGangPaiActionTwo(MaJiang mj, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		LanPaiReq lanpai = default(LanPaiReq);
		lanpai.mjNum1 = mj.ToByte();
		SendData(lanpai, 302, 5);
	}

	/// <summary>
	/// Needs at least four tiles in mjList, because indexes 0 to 3 are read. The first tile is
	/// stored in KtAnGang after the request is sent.
	/// </summary>
	public IEnumerator HaiDiAnGangPaiAction(List<MaJiang> mjList, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		LanPaiReq lanpai = default(LanPaiReq);
		lanpai.mjNum1 = mjList[0].ToByte();
		lanpai.mjNum2 = mjList[1].ToByte();
		lanpai.mjNum3 = mjList[2].ToByte();
		lanpai.mjNum4 = mjList[3].ToByte();
		SendData(lanpai, 302, 6);
		KtAnGang = mjList[0];
	}
}
