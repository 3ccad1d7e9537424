/*
 * Animates each seat's hand as it lays down a meld, picks up a kong tile or discards a tile, then
 * moves those tiles from the hand onto the table. Each action puts that seat's hand object at an
 * offset from the tiles, plays a named clip, parents the tiles to named child transforms of the
 * hand, and records what it did in shared fields such as LanPaiMjList, LanPaiDirection,
 * JianGangDirection, OutMjObject, OutMjPos, OutMjDirection and MusicType. The matching XieZai
 * methods read those fields to reparent the tiles under the seat's table parent, so they must run
 * after the action that filled them. Meld and discard also start a timed fallback coroutine that
 * does the move itself if a flag shows it has not happened yet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Main : GameParent
{
	IEnumerator HandLanPai (DeskDircetion dir, List<GameObject> mjObjectList, int lanPaiPos, int lanpaiType)
	{
		// Waits 0.4 s before doing anything, so the world positions snapshotted below are the
		// tiles' positions after this delay, not at the moment of the call.
		yield return new WaitForSeconds (0.4f);
		
		// The snapshot stays index-parallel to LanPaiMjList: LanPaiXieZai places tile i at
		// LanPaiMjVet3[i] plus a seat offset.
		LanPaiMjVet3 = new List<Vector3> ();
		mjObjectList.ForEach (delegate (GameObject item) {
			LanPaiMjVet3.Add (item.transform.position);
		});
		
		//保存亮牌状态GameObject
		LanPaiMjList = new List<GameObject> ();
		// Only the references are copied into a fresh list, so later changes to the caller's list
		// do not change which tiles LanPaiGuaZai and LanPaiXieZai move.
		LanPaiMjList.AddRange (mjObjectList);
		
		// These three fields hold a single meld at a time, so a second HandLanPai overwrites the
		// first one's state before its later steps run.
		LanPaiDirection = dir;
		LanPaiPos = lanPaiPos;
		LanPaiType = lanpaiType;
		
		GameObject outHandObject = null;
		// The hand is placed along the seat's row of laid-down tiles, offset by that seat's
		// LanPaiLength. Type 0 uses 7.95 and any other type uses 9.95, which moves the hand 2
		// units further. For example, with MyLanPaiLength 20 the current seat gets x = -12.05 for
		// type 0 and x = -10.05 for type 2. A direction outside the four cases leaves
		// outHandObject null.
		switch (dir) {
		case DeskDircetion.当前:
			outHandObject = SelfHand;
			if (lanpaiType == 0) {
				outHandObject.transform.position = new Vector3 (-MyLanPaiLength + 7.95f, 12.5f, -50.0f);
			} else {
				outHandObject.transform.position = new Vector3 (-MyLanPaiLength + 9.95f, 12.5f, -50.0f);
			}
			break;
		case DeskDircetion.右边:
			outHandObject = RightHand;
			if (lanpaiType == 0) {
				outHandObject.transform.position = new Vector3 (50, 12.5f, -RightLanPaiLength + 7.95f);
			} else {
				outHandObject.transform.position = new Vector3 (50, 12.5f, -RightLanPaiLength + 9.95f);
			}
			break;
		case DeskDircetion.对面:
			outHandObject = DmHand;
			if(lanpaiType == 0) {
				outHandObject.transform.position = new Vector3(DmLanPaiLength - 7.95f, 12.5f, 50);
			} else {
				outHandObject.transform.position = new Vector3(DmLanPaiLength - 9.95f, 12.5f, 50);
			}
			break;
		case DeskDircetion.左边:
			outHandObject = LeftHand;
			if(lanpaiType == 0) {
				outHandObject.transform.position = new Vector3(-50, 12.5f, LeftLanPaiLength - 7.95f);
			} else {
				outHandObject.transform.position = new Vector3(-50, 12.5f, LeftLanPaiLength - 9.95f);
			}
			break;
		}
		
		// The same "pair" clip is used for every lanpaiType. The tiles are switched on 0.3 s into
		// it, so they appear partway through the hand motion.
		outHandObject.animation.Play ("pair");
		yield return new WaitForSeconds (0.3f);
		
		mjObjectList.ForEach (delegate(GameObject item) {
			item.active = true;	
		});
		
		//播放声音
		TishiMusicObject.audio.PlayOneShot (TishiMusicClip ["chipenggangdaopai"]);
	}
	
	//直接将亮牌牌挂在对应的位置
	public void LanPaiGuaZai ()
	{
		// Snaps each meld tile onto a named holder transform of the hand recorded by HandLanPai.
		// After that it clears IsXieZaiLanPai and starts DelayLanPaiXieZai, so the tiles reach the
		// table even if LanPaiXieZai is never called.
		Transform lanPaiParent = null;
		
		//暗杠额外计算
		int tem = LanPaiPos;
		// LanPaiPos 0 and 1 swap, and other values pass through unchanged. For example, LanPaiPos
		// 0 selects holders named "pair1_...".
		if (LanPaiPos == 0) {
			tem = 1;	
		}
		if (LanPaiPos == 1) {
			tem = 0;
		}
		
		//暗杠只挂三张
		int count = 2;
		
		//挂在手上
		for (int i = 0; i < LanPaiMjList.Count; i++) {
			// For types 0 and 1, count starts at 2 and drops once per tile, so tiles 0, 1 and 2 go
			// to holders _2, _1 and _0 in reverse order. Tile 3 always uses _3. Only types 0 to 3
			// choose a holder in this loop.
			if (LanPaiType == 0 || LanPaiType == 1) {
				switch (LanPaiDirection) {
				case DeskDircetion.当前:
					if (i == 3) {
						lanPaiParent = SelfHandParent ["pair" + tem + "_" + 3].transform;	
					} else {
						lanPaiParent = SelfHandParent ["pair" + tem + "_" + count].transform;
					}
					break;
				case DeskDircetion.右边:
					if (i == 3) {
						lanPaiParent = RightHandParent ["pair" + tem + "_" + 3].transform;	
					} else {
						lanPaiParent = RightHandParent ["pair" + tem + "_" + count].transform;
					}
					break;
				case DeskDircetion.对面:
					if (i == 3) {
						lanPaiParent = DmHandParent ["pair" + tem + "_" + 3].transform;	
					} else {
						lanPaiParent = DmHandParent ["pair" + tem + "_" + count].transform;
					}
					break;
				case DeskDircetion.左边:
					if (i == 3) {
						lanPaiParent = LeftHandParent ["pair" + tem + "_" + 3].transform;	
					} else {
						lanPaiParent = LeftHandParent ["pair" + tem + "_" + count].transform;
					}
					break;
				}
			} else if (LanPaiType == 2 || LanPaiType == 3) {
				// Types 2 and 3 map tile i straight to holder "gang1_i" without using tem or
				// count.
				switch (LanPaiDirection) {
				case DeskDircetion.当前:
					lanPaiParent = SelfHandParent ["gang1_" + i].transform;	
					break;
				case DeskDircetion.右边:
					lanPaiParent = RightHandParent ["gang1_" + i].transform;	
					break;
				case DeskDircetion.对面:
					lanPaiParent = DmHandParent ["gang1_" + i].transform;	
					break;
				case DeskDircetion.左边:
					lanPaiParent = LeftHandParent ["gang1_" + i].transform;	
					break;
				}
				
				//调整其朝向
				if (LanPaiType == 3) {
					MyRotation.eulerAngles = new Vector3 (0, 0, 180);
					lanPaiParent.localRotation = MyRotation;
				} else if (LanPaiType == 2) {
					// For type 2 on the current seat, the outer tiles 0 and 3 stay at 0 and the
					// middle tiles 1 and 2 are turned 180. Every other seat keeps all holders at
					// 0.
					if (LanPaiDirection == DeskDircetion.当前) {
						if (i == 0 || i == 3) {
							MyRotation.eulerAngles = new Vector3 (0, 0, 0);
						} else {
							MyRotation.eulerAngles = new Vector3 (0, 0, 180);
						}
					} else {
                        MyRotation.eulerAngles = new Vector3(0, 0, 0);
					}
					
					lanPaiParent.localRotation = MyRotation;
				}
			}
			
			// Setting the parent and then zeroing the local position and rotation puts the tile
			// exactly on its holder.
			LanPaiMjList [i].transform.parent = lanPaiParent;
			count--;
			LanPaiMjList [i].transform.localPosition = Vector3.zero;
			LanPaiMjList [i].transform.localRotation = Quaternion.identity;
		}
		
		//检测亮牌下载
		IsXieZaiLanPai = false;
		//需要避免重复卸载牌的可能
		StartCoroutine (DelayLanPaiXieZai ());
	}

	//设定一个标记，判断是否已经下载亮牌了
	public void LanPaiXieZai ()
	{
		// The flag is set first, so the pending DelayLanPaiXieZai finds it true and does not move
		// the tiles a second time.
		IsXieZaiLanPai = true;
		//需要根据手牌方向计算亮牌的位置
		
		for (int i = 0; i < LanPaiMjList.Count; i++) {
			// Each tile goes to the seat's table meld parent at its HandLanPai snapshot, pushed
			// 5.2 along the seat's row: +x current, +z right, -x opposite, -z left. For example, a
			// snapshot x of 10 on the current seat gives 15.2. Rotation is not set, so the tile
			// keeps the world rotation it had on the hand.
			switch (LanPaiDirection) {
			case DeskDircetion.当前:
				LanPaiMjList [i].transform.parent = MyLanPaiParent.transform;
				LanPaiMjList [i].transform.position = new Vector3 (LanPaiMjVet3 [i].x + 5.2f, LanPaiMjVet3 [i].y, LanPaiMjVet3 [i].z);
				break;
			case DeskDircetion.右边:
				LanPaiMjList [i].transform.parent = RightLanPaiParent.transform;
				LanPaiMjList [i].transform.position = new Vector3 (LanPaiMjVet3 [i].x, LanPaiMjVet3 [i].y, LanPaiMjVet3 [i].z + 5.2f);
				break;
			case DeskDircetion.对面:
				LanPaiMjList [i].transform.parent = DmLanPaiParent.transform;
				LanPaiMjList [i].transform.position = new Vector3 (LanPaiMjVet3 [i].x - 5.2f, LanPaiMjVet3 [i].y, LanPaiMjVet3 [i].z);
				break;
			case DeskDircetion.左边:
				LanPaiMjList [i].transform.parent = LeftLanPaiParent.transform;
				LanPaiMjList [i].transform.position = new Vector3 (LanPaiMjVet3 [i].x, LanPaiMjVet3 [i].y, LanPaiMjVet3 [i].z - 5.2f);
				break;
			}
		}
	}
	
	IEnumerator DelayLanPaiXieZai ()
	{
		// This is the fallback for the meld. After 1.5 s it moves the tiles only if LanPaiXieZai
		// has not already set the flag.
		yield return new WaitForSeconds (1.5f);
		if (IsXieZaiLanPai == false) {
			LanPaiXieZai ();
		}
	}
	
	IEnumerator JianGangHand (GameObject gangObject, DeskDircetion direction)
	{
		// Stored for JianGangXieZai, which uses it to pick the table parent.
		JianGangDirection = direction;
		GameObject handObject = null;
		Transform gangCardParent = null;
		// The hand sits 15.9 and 25.2 from the tile along axes rotated for each seat. For example,
		// on the current seat a tile at (0, y, 0) puts the hand at (-15.9, 12.818154, -25.2). A
		// direction outside the four cases leaves handObject and gangCardParent null.
		switch (direction) {
		case DeskDircetion.当前:
			handObject = SelfHand;
			handObject.transform.position = new Vector3 (gangObject.transform.position.x - 15.9f, 12.818154f, gangObject.transform.position.z - 25.2f);
			
			gangCardParent = SelfHandParent ["pick4card"].transform;
			break;
		case DeskDircetion.对面:
			handObject = DmHand;
			handObject.transform.position = new Vector3 (gangObject.transform.position.x + 15.9f, 12.818154f, gangObject.transform.position.z + 25.2f);
			
			gangCardParent = DmHandParent ["pick4card"].transform;
			break;
		case DeskDircetion.左边:
			handObject = LeftHand;
			handObject.transform.position = new Vector3 (gangObject.transform.position.x - 25.2f, 12.818154f, gangObject.transform.position.z + 15.9f);
			
			gangCardParent = LeftHandParent ["pick4card"].transform;
			break;
		case DeskDircetion.右边:
			handObject = RightHand;
			handObject.transform.position = new Vector3 (gangObject.transform.position.x + 25.2f, 12.818154f, gangObject.transform.position.z - 15.9f);
			
			gangCardParent = RightHandParent ["pick4card"].transform;
			break;
		}
		
		//绑定杠牌
		gangObject.transform.parent = gangCardParent;
		gangObject.transform.localPosition = Vector3.zero;
		// The tile is turned 180 about y relative to the pick4card holder.
		MyRotation.eulerAngles = new Vector3 (0, 180, 0);
		gangObject.transform.localRotation = MyRotation;
		
		//播放手动画
		handObject.animation.Play ("jiangang");
		AnimationState anstate = handObject.animation ["jiangang"];
		// The "jiangang" clip runs at half speed. The sound plays 0.3 s after the clip starts.
		anstate.speed = 0.5f;
		
		yield return new WaitForSeconds (0.3f);
		//播放声音
		TishiMusicObject.audio.PlayOneShot (TishiMusicClip ["chipenggangdaopai"]);
	}
	
	public void JianGangXieZai ()
	{
		// parent1 is the hand's pick4card holder and parent2 is the seat's table meld parent. Both
		// are chosen from JianGangDirection, which JianGangHand sets.
		GameObject parent1 = null;
		GameObject parent2 = null;
		
		switch (JianGangDirection) {
		case DeskDircetion.当前:
			parent2 = MyLanPaiParent;
			parent1 = SelfHandParent ["pick4card"];
			break;
		case DeskDircetion.左边:
			parent2 = LeftLanPaiParent;
			parent1 = LeftHandParent ["pick4card"];
			break;
		case DeskDircetion.对面:
			parent2 = DmLanPaiParent;
			parent1 = DmHandParent ["pick4card"];
			break;
		case DeskDircetion.右边:
			parent2 = RightLanPaiParent;
			parent1 = RightHandParent ["pick4card"];
			break;
		}
		
		//最后把它卸载
		if (parent1 == null) {
			// This returns early when no holder was selected, for example when the direction is
			// none of the four.
			return;
		}

        // GetComponentsInChildren returns an array of the holder and every active descendant, so
        // reparenting inside the loop does not disturb the iteration. Anything named pick4card,
        // including the holder itself, stays where it is.
        foreach (Transform tt in parent1.transform.GetComponentsInChildren<Transform>())
        {
            GameObject tt1 = tt.gameObject;
            //判断是否为pick4card
            if (tt1.name.Equals("pick4card"))
            {
                continue;
            }
            tt1.transform.parent = parent2.transform;
            // Each moved object keeps its world x and z but drops to height 0.8.
            tt1.transform.position = new Vector3(tt1.transform.position.x, 0.8f, tt1.transform.position.z);
        }
	}
	
	public void HandPutOutMj (GameObject outMj, DeskDircetion direction)
	{
		//最大值不包含8
		int random = UnityEngine.Random.Range (1, 8);
		//去掉动作6
		if (random == 6) {
			random = 3;	
		}
		
		// OutMjObject, OutMjDirection, OutMjPos and MusicType are read later by OutMjXieZai,
		// OutMjMusic, BindRighdbody and Smoking. OutMjPos is captured before the tile is
		// reparented onto the hand.
		OutMjObject = outMj;
		OutMjDirection = direction;
		OutMjPos = outMj.transform.position;
		GameObject outHandObject = null;
		Transform outMjParent = null;
		AnimationState anState = null;

        string faShao = "putcard0";
        string nvFaShao = "girl_putcard0";
		
		switch (direction) {
		case DeskDircetion.当前:
			outHandObject = SelfHand;
			outHandObject.transform.position = new Vector3 (outMj.transform.position.x + 5.7f, 12.718154f, outMj.transform.position.z - 42.0f);
			// The overrides are checked in order. KouTingHelp2 forces 8 and shifts the hand to the
			// tile's other side. Otherwise 12 or more discards with a roll of 1 gives a per-seat
			// substitute. Otherwise 18 or more discards on the PaiQiangReduceDirection seat gives
			// 5. Because the 12 check comes first, a seat with 20 discards that rolls 1 gets its
			// substitute, not 5.
			if (KouTingHelp2 [0]) {
				random = 8;
				outHandObject.transform.position = new Vector3 (outMj.transform.position.x - 5.1f, 12.718154f, outMj.transform.position.z - 42.0f);
			} else if (MyOutMJs.Count >= 12 && random == 1) {
				random = 2;	
			} else if (MyOutMJs.Count >= 18 && PaiQiangReduceDirection == DeskDircetion.当前) {
				random = 5;
			}
			// The holder always comes from the "putcard0" name, even when the female clip is
			// played.
			outMjParent = (SelfHandParent [faShao + random.ToString ()]).transform;
			// The flag is cleared before DelayXieZai starts. DelayXieZai receives its own copy of
			// the type, position and tile, so a later discard that overwrites the shared fields
			// does not redirect it.
			IsXieZaiMj_self = false;
			StartCoroutine (DelayXieZai (DeskDircetion.当前, random, OutMjPos, outMj));
			// The clip name is "putcard0N" when the player's Sex is true or KouTingHelp2 is set
			// for the seat, and "girl_putcard0N" otherwise. DelayXieZai checks both names.
			if (GlobalClass.CurrentPlayer.Sex || KouTingHelp2 [0]) {
                outHandObject.animation.Play(faShao + random.ToString(), AnimationPlayMode.Stop);
				anState = outHandObject.animation [faShao + random.ToString()];
			} else {
                outHandObject.animation.Play(nvFaShao + random.ToString(), AnimationPlayMode.Stop);
				anState = outHandObject.animation [nvFaShao + random.ToString()];
			}
			break;
		case DeskDircetion.右边:
			outHandObject = RightHand;
			outHandObject.transform.position = new Vector3 (outMj.transform.position.x + 42.0f, 12.718154f, outMj.transform.position.z + 5.6f);
			if(KouTingHelp2[1]) {
				random = 8;
				outHandObject.transform.position = new Vector3 (outMj.transform.position.x + 42.0f, 12.718154f, outMj.transform.position.z - 5.1f);
			} else if (RightPlayerOutMJs.Count >= 12 && random == 1) {
				random = 3;	
			} else if (RightPlayerOutMJs.Count >= 18 && PaiQiangReduceDirection == DeskDircetion.右边) {
				random = 5;
			}
			outMjParent = (RightHandParent [faShao + random.ToString ()]).transform;
			IsXieZaiMj_right = false;
			StartCoroutine (DelayXieZai (DeskDircetion.右边, random, OutMjPos, outMj));	
			if (RightPlayer.Sex || KouTingHelp2 [1]) {
                outHandObject.animation.Play(faShao + random.ToString(), AnimationPlayMode.Stop);
				anState = outHandObject.animation [faShao + random.ToString()];
			} else {
                outHandObject.animation.Play(nvFaShao + random.ToString(), AnimationPlayMode.Stop);
				anState = outHandObject.animation [nvFaShao + random.ToString()];
			}
			break;
		case DeskDircetion.对面:
			outHandObject = DmHand;
			outHandObject.transform.position = new Vector3 (outMj.transform.position.x - 5.7f, 12.718154f, outMj.transform.position.z + 42.0f);
			if(KouTingHelp2[2]) {
				random = 8;
				outHandObject.transform.position = new Vector3 (outMj.transform.position.x + 5.1f, 12.718154f, outMj.transform.position.z + 42.0f);
			} else if (OppositePlayerOutMJs.Count >= 12 && random == 1) {
				random = 4;	
			} else if (OppositePlayerOutMJs.Count >= 18 && PaiQiangReduceDirection == DeskDircetion.对面) {
				random = 5;
			}
			outMjParent = (DmHandParent [faShao + random.ToString ()]).transform;
			IsXieZaiMj_dm = false;
			StartCoroutine (DelayXieZai (DeskDircetion.对面, random, OutMjPos, outMj));		
			if (DmPlayer.Sex || KouTingHelp2 [2]) {
                outHandObject.animation.Play(faShao + random.ToString(), AnimationPlayMode.Stop);
				anState = outHandObject.animation [faShao + random.ToString()];
			} else {
                outHandObject.animation.Play(nvFaShao + random.ToString(), AnimationPlayMode.Stop);
				anState = outHandObject.animation [nvFaShao + random.ToString()];
			}
			break;
		case DeskDircetion.左边:
			outHandObject = LeftHand;
			outHandObject.transform.position = new Vector3 (outMj.transform.position.x - 42.0f, 12.718154f, outMj.transform.position.z - 5.6f);
			if(KouTingHelp2[3]) {
				random = 8;
				outHandObject.transform.position = new Vector3 (outMj.transform.position.x - 42.0f, 12.718154f, outMj.transform.position.z + 5.1f);
			} else if (LeftPlayerOutMJs.Count >= 12 && random == 1) {
				random = 5;	
			} else if (LeftPlayerOutMJs.Count >= 18 && PaiQiangReduceDirection == DeskDircetion.左边) {
				random = 5;
			}
			outMjParent = (LeftHandParent [faShao + random.ToString ()]).transform;
			IsXieZaiMj_left = false;
			StartCoroutine (DelayXieZai (DeskDircetion.左边, random, OutMjPos, outMj));
			if (LeftPlayer.Sex || KouTingHelp2 [3]) {
                outHandObject.animation.Play(faShao + random.ToString(), AnimationPlayMode.Stop);
				anState = outHandObject.animation [faShao + random.ToString()];
			} else {
                outHandObject.animation.Play(nvFaShao + random.ToString(), AnimationPlayMode.Stop);
				anState = outHandObject.animation [nvFaShao + random.ToString()];
			}
			break;
		}
		
		//移动父对象
		outMj.transform.parent = outMjParent;
		//如果是拉杆动作则加速方式出现牌
		if (random == 7) {
			// Type 7 plays at speed 1.1 and every other type at 1.4. anState is only set inside
			// the four seat cases.
			anState.speed = 1.1f;
		} else {
			anState.speed = 1.4f;
		}
		
		outMj.transform.localPosition = Vector3.zero;
		
		//设定出牌rotation，这种写法可以统一其方向为背面朝上
		MyRotation.eulerAngles = new Vector3 (0, 0, 180);
		outMj.transform.localRotation = MyRotation;
		
		// MusicType can also be 8 from KouTingHelp2. OutMjMusic has no case for 8, so it keeps the
		// clips assigned last time.
		MusicType = random;
		
		//取消胡牌提示
		DestoryHuPaiTiShi ();
	}
	
	public void OutMjXieZai ()
	{
		//设定 旋转用于播放音乐的时候进行补偿位移
		float pro = 0f;
		// pro nudges the discard along its row. MusicType 5 gives 0 and 4 gives 0.3. Any other
		// type has a 50% chance of a random value between 0 and 0.3, otherwise 0.
		if (MusicType == 5) {
			pro = 0f;	
		} else if (MusicType == 4) {
			pro = 0.3f;
		} else {
			int rand = UnityEngine.Random.Range (0, 2);
			
			if (rand == 1) {
				pro = UnityEngine.Random.Range (0, 0.3f);
			}
		}
		
		bool isKouTing = false;
		
		// Per seat, the tile goes to that seat's discard parent at OutMjPos shifted by pro: -x
		// current, -z right, +x opposite, +z left. A set KouTingHelp2 entry turns the tile 90 from
		// its usual rotation and is cleared here. Only the three other seats set isKouTing.
		switch (OutMjDirection) {
		case DeskDircetion.当前:
			OutMjObject.transform.parent = MyOutPaiParent.transform;
			if (KouTingHelp2 [0]) {
				KouTingHelp2 [0] = false;
				MyRotation.eulerAngles = new Vector3 (0f, 270f, 180.0f);
			} else {
				MyRotation.eulerAngles = new Vector3 (0, 0, 180);
			}
			OutMjObject.transform.position = new Vector3 (OutMjPos.x - pro, OutMjPos.y, OutMjPos.z);
			// Setting the flag makes the pending DelayXieZai skip this tile.
			IsXieZaiMj_self = true;
			break;
		case DeskDircetion.右边:
			OutMjObject.transform.parent = RightOutPaiParent.transform;
			if (KouTingHelp2 [1]) {
				isKouTing = true;
				KouTingHelp2 [1] = false;
				MyRotation.eulerAngles = new Vector3 (0, 180.0f, 180.0f);
			} else {
				MyRotation.eulerAngles = new Vector3 (0, 270f, 180);
			}
			OutMjObject.transform.position = new Vector3 (OutMjPos.x, OutMjPos.y, OutMjPos.z - pro);
			//如果碰牌，需要从手牌列表中去取
			if (IsNeedChaPai) {
                StartCoroutine(InsertMJ(OutPaiPos, RightShouPai, OutMjDirection, OutPaiName));
			}
			
			IsXieZaiMj_right = true;
			break;
		case DeskDircetion.对面:
			OutMjObject.transform.parent = DmOutPaiParent.transform;
			if (KouTingHelp2 [2]) {
				isKouTing = true;
				KouTingHelp2 [2] = false;
				MyRotation.eulerAngles = new Vector3 (0, 90f, 180);
			} else {
				MyRotation.eulerAngles = new Vector3 (0, 180f, 180);
			}
			OutMjObject.transform.position = new Vector3 (OutMjPos.x + pro, OutMjPos.y, OutMjPos.z);
			
			if (IsNeedChaPai) {
                StartCoroutine(InsertMJ(OutPaiPos, DmShouPai, OutMjDirection, OutPaiName));
			}
			IsXieZaiMj_dm = true;
			break;
		case DeskDircetion.左边:
			OutMjObject.transform.parent = LeftOutPaiParent.transform;
			if (KouTingHelp2 [3]) {
				isKouTing = true;
				KouTingHelp2 [3] = false;
				MyRotation.eulerAngles = new Vector3 (0, 0f, 180);
			} else {
				MyRotation.eulerAngles = new Vector3 (0, 90, 180);
			}
			OutMjObject.transform.position = new Vector3 (OutMjPos.x, OutMjPos.y, OutMjPos.z + pro);
			
			if (IsNeedChaPai) {
                StartCoroutine(InsertMJ(OutPaiPos, LeftShouPai, OutMjDirection, OutPaiName));
			}
			
			IsXieZaiMj_left = true;
			break;
		}
		
		// The rotation is applied in world space after reparenting, unlike the local rotation used
		// on the hand.
		OutMjObject.transform.rotation = MyRotation;
		
		//添加碰撞盒，放置自动接入快速拖拽的风险
		if (OutMjObject.GetComponent<BoxCollider> () == null) {
			OutMjObject.AddComponent<BoxCollider> ();
		}
		if (OutMjObject.GetComponent<Rigidbody> () == null) {
			OutMjObject.AddComponent<Rigidbody> ();
		}
		OutMjObject.GetComponent<BoxCollider> ().material = Frictionforce;
		OutMjObject.GetComponent<Rigidbody> ().mass = 20f;
		if (isKouTing) {
			// KouTingDaoPai is started with 1f only for the three other seats.
			StartCoroutine (KouTingDaoPai (OutMjDirection, 1f));	
		}
	}
	
	//容错处理
	IEnumerator DelayXieZai (DeskDircetion dir, int animationtype, Vector3 pos, GameObject xieZaiObject)
	{
		// This is the fallback for a discard. After 3 s it parks the tile only if the seat's flag
		// is still false and neither the male nor the female clip of that type is still playing.
		yield return new WaitForSeconds (3f);
		
		//加入对动画播放的检测
		switch (dir) {
		case DeskDircetion.当前:
			if (IsXieZaiMj_self == false && (!SelfHand.animation.IsPlaying ("putcard0" + animationtype)) && (!SelfHand.animation.IsPlaying ("girl_putcard0" + animationtype))) {
				// It matches OutMjXieZai's normal branch, but it uses pos with no pro offset,
				// always the non-KouTing rotation, and starts neither InsertMJ nor KouTingDaoPai.
				xieZaiObject.transform.parent = MyOutPaiParent.transform;
				MyRotation.eulerAngles = new Vector3 (0, 0, 180);
				IsXieZaiMj_self = true;
				xieZaiObject.transform.position = pos;
				xieZaiObject.transform.rotation = MyRotation;
				
				if (xieZaiObject.GetComponent<BoxCollider> () == null) {
					xieZaiObject.AddComponent<BoxCollider> ();
				}
				if (xieZaiObject.GetComponent<Rigidbody> () == null) {
					xieZaiObject.AddComponent<Rigidbody> ();
				}
				xieZaiObject.GetComponent<BoxCollider> ().material = Frictionforce;
				xieZaiObject.GetComponent<Rigidbody> ().mass = 20f;
			}
			break;
		case DeskDircetion.右边:
			if (IsXieZaiMj_right == false && (!RightHand.animation.IsPlaying ("putcard0" + animationtype)) && (!RightHand.animation.IsPlaying ("girl_putcard0" + animationtype))) {
				xieZaiObject.transform.parent = RightOutPaiParent.transform;
				MyRotation.eulerAngles = new Vector3 (0, 270f, 180);
				IsXieZaiMj_right = true;
				xieZaiObject.transform.position = pos;
				xieZaiObject.transform.rotation = MyRotation;
				
				if (xieZaiObject.GetComponent<BoxCollider> () == null) {
					xieZaiObject.AddComponent<BoxCollider> ();
				}
				if (xieZaiObject.GetComponent<Rigidbody> () == null) {
					xieZaiObject.AddComponent<Rigidbody> ();
				}
				xieZaiObject.GetComponent<BoxCollider> ().material = Frictionforce;
				xieZaiObject.GetComponent<Rigidbody> ().mass = 20f;
			}
			break;
		case DeskDircetion.对面:
			if (IsXieZaiMj_dm == false && (!DmHand.animation.IsPlaying ("putcard0" + animationtype)) && (!DmHand.animation.IsPlaying ("girl_putcard0" + animationtype))) {
				xieZaiObject.transform.parent = DmOutPaiParent.transform;
				MyRotation.eulerAngles = new Vector3 (0, 180f, 180);
				IsXieZaiMj_dm = true;
				xieZaiObject.transform.position = pos;
				xieZaiObject.transform.rotation = MyRotation;
				
				if (xieZaiObject.GetComponent<BoxCollider> () == null) {
					xieZaiObject.AddComponent<BoxCollider> ();
				}
				if (xieZaiObject.GetComponent<Rigidbody> () == null) {
					xieZaiObject.AddComponent<Rigidbody> ();
				}
				xieZaiObject.GetComponent<BoxCollider> ().material = Frictionforce;
				xieZaiObject.GetComponent<Rigidbody> ().mass = 20f;
			}
			break;
		case DeskDircetion.左边:
			if (IsXieZaiMj_left == false && (!LeftHand.animation.IsPlaying ("putcard0" + animationtype)) && (!LeftHand.animation.IsPlaying ("girl_putcard0" + animationtype))) {
				xieZaiObject.transform.parent = LeftOutPaiParent.transform;
				MyRotation.eulerAngles = new Vector3 (0, 90f, 180);
				IsXieZaiMj_left = true;
				xieZaiObject.transform.position = pos;
				xieZaiObject.transform.rotation = MyRotation;
				
				if (xieZaiObject.GetComponent<BoxCollider> () == null) {
					xieZaiObject.AddComponent<BoxCollider> ();
				}
				if (xieZaiObject.GetComponent<Rigidbody> () == null) {
					xieZaiObject.AddComponent<Rigidbody> ();
				}
				xieZaiObject.GetComponent<BoxCollider> ().material = Frictionforce;
				xieZaiObject.GetComponent<Rigidbody> ().mass = 20f;
			}
			break;
		}
	}
	
	//此方法有些时候会卡住，加上容错处理，required 3s
	public IEnumerator BindRighdbody ()
	{
		// OutMjDirection is read after the 3 s wait, so if another discard happened in between,
		// the newer seat's discards are frozen.
		yield return new WaitForSeconds (3f);
		
		// Every discard of the chosen seat that has a Rigidbody is made kinematic, which stops
		// physics from moving it further. The current seat's discards are left alone.
		switch (OutMjDirection) {
		case DeskDircetion.当前:
			break;
		case DeskDircetion.右边:
			foreach (GameObject ob in RightPlayerOutMJs.Values) {
				if (ob.GetComponent<Rigidbody> () != null) {
					ob.rigidbody.isKinematic = true;
				}
			}
			break;
		case DeskDircetion.对面:
			foreach (GameObject ob in OppositePlayerOutMJs.Values) {
				if (ob.GetComponent<Rigidbody> () != null) {
					ob.rigidbody.isKinematic = true;
				}
			}
			break;
		case DeskDircetion.左边:
			foreach (GameObject ob in LeftPlayerOutMJs.Values) {
				if (ob.GetComponent<Rigidbody> () != null) {
					ob.rigidbody.isKinematic = true;
				}
			}
			break;
		}
	}
	
	public void OutMjMusic ()
	{
		// Integer Random.Range(1, 13) picks "dapai1" to "dapai12", and type 5 picks only "dapai1"
		// to "dapai3". Type 4 always uses "zhongdapai".
		int random = 1;
		switch (MusicType) {
		case 1://左摆牌
			random = UnityEngine.Random.Range (1, 13);
			HandOutMJMusicObject.audio.clip = HandOutMjClip ["dapai" + random.ToString ()];
			TishiMusicObject.audio.clip = TishiMusicClip ["mocha"];
			break;
		case 2://左摆牌
			random = UnityEngine.Random.Range (1, 13);
			HandOutMJMusicObject.audio.clip = HandOutMjClip ["dapai" + random.ToString ()];
			TishiMusicObject.audio.clip = TishiMusicClip ["mocha"];
			break;
		case 3://左摆牌
			random = UnityEngine.Random.Range (1, 13);
			HandOutMJMusicObject.audio.clip = HandOutMjClip ["dapai" + random.ToString ()];
			//摸擦牌
			TishiMusicObject.audio.clip = TishiMusicClip ["mocha"];
			break;
		case 4://拍打
			HandOutMJMusicObject.audio.clip = HandOutMjClip ["zhongdapai"];
			//摸擦牌
			TishiMusicObject.audio.clip = TishiMusicClip ["mocha"];
			break;
		case 5://关
			random = UnityEngine.Random.Range (1, 4);
			HandOutMJMusicObject.audio.clip = HandOutMjClip ["dapai" + random.ToString ()];
			TishiMusicObject.audio.clip = TishiMusicClip ["mocha"];
			break;
		case 6://左摆牌
			random = UnityEngine.Random.Range (1, 13);
			HandOutMJMusicObject.audio.clip = HandOutMjClip ["dapai" + random.ToString ()];
			TishiMusicObject.audio.clip = TishiMusicClip ["mocha"];
			break;
		// Type 7 sets no "mocha" clip, so TishiMusicObject replays whatever clip it already holds.
		case 7://左摆牌
			random = UnityEngine.Random.Range (1, 13);
			HandOutMJMusicObject.audio.clip = HandOutMjClip ["dapai" + random.ToString ()];
			break;
		}
		// Both sources are restarted with Play, and then PengSound is started.
		TishiMusicObject.audio.Play ();
		HandOutMJMusicObject.audio.Play ();
		StartCoroutine (PengSound ());
	}
	
	public void Smoking ()
	{
		//播放碰动画
		StartCoroutine (PengAni (OutMjObject.transform.position.x, OutMjObject.transform.position.y, OutMjObject.transform.position.z, 0.3f));
	}
}
