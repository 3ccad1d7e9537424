/*
 * Stages the winning and opening-hand animations at a mahjong table, and holds the component's
 * Unity lifecycle and some server user-event handlers. ZiMoZaPai records the tile and seat in
 * ZiMoObject and ZimoDirection, which ZMXieZai and ZMMaoYan read later. ZiMoTuiPai and
 * KouTingDaoPai record the seat in KTHuPaiDirection, and ZiMoTuiPai also sets HuType;
 * CardPushGuaZai, KouTingGuaZai and KouTingXieZai take no arguments and read only these fields, so
 * they should run after the call that set them. Update polls movement flags every frame. Incoming
 * join and leave messages are either handled at once or queued, depending on gameStatus.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public partial class Main : GameParent {
	/// <summary>
	/// Picks the acting seat's hand model and its "wincard" bone, places the hand at a fixed height
	/// offset from the tile, and then attaches the tile to the bone. The direction must be one of
	/// the four handled values; otherwise hand and ziMoTransform stay null.
	/// </summary>
	void ZiMoZaPai(GameObject ziMoMj, DeskDircetion direction,bool JintouTexiao){
		ZiMoObject = ziMoMj;
		ZimoDirection = direction;
		GameObject hand = null;
		Transform ziMoTransform = null;
		JingTouTeXiao = JintouTexiao;
		switch (direction) {
		case DeskDircetion.当前:
			ziMoTransform = SelfHandParent["wincard"].transform;
			hand = SelfHand;
			// Each seat uses its own x/z offset from the tile. For example, with the tile at x=5,
			// z=-30, the 当前 hand goes to x=-6, z=-54.
			hand.transform.position = new Vector3(ziMoMj.transform.position.x - 11.0f, 12.718154f, ziMoMj.transform.position.z - 24.0f);
		break;
		case DeskDircetion.右边:
			ziMoTransform = RightHandParent["wincard"].transform;
			hand = RightHand;
			hand.transform.position = new Vector3(ziMoMj.transform.position.x + 24.0f, 12.718154f, ziMoMj.transform.position.z - 18.0f);
		break;
		case DeskDircetion.对面:
			ziMoTransform = DmHandParent["wincard"].transform;
			hand = DmHand;
			hand.transform.position = new Vector3(ziMoMj.transform.position.x + 18.0f, 12.718154f, ziMoMj.transform.position.z + 24.0f);
		break;
		case DeskDircetion.左边:
			hand = LeftHand;
			ziMoTransform = LeftHandParent["wincard"].transform;
			hand.transform.position = new Vector3(ziMoMj.transform.position.x - 24.0f, 12.718154f, ziMoMj.transform.position.z + 18.0f);	
		break;
		}
		// JingTouTeXiao was just set from JintouTexiao, so the animation plays when no effect is
		// requested, or when one is requested but AllFanShu is below 4. For example, JintouTexiao
		// true with AllFanShu 5 skips the animation.
		if(!JintouTexiao ||(JingTouTeXiao && AllFanShu < 4))
		{
			hand.animation.Play("wincard");
			Debug.Log("====================bifangle==================="+"AllFanShu"+AllFanShu+"==========="+"JintouTexiao"+JintouTexiao);
		}
		// Setting parent keeps the world position. Zeroing localPosition afterwards snaps the tile
		// onto the bone origin.
		ziMoMj.transform.parent = ziMoTransform;
		ziMoMj.transform.localPosition = Vector3.zero;
		// MyRotation is a shared field that many methods overwrite. It must be set immediately
		// before each assignment that uses it.
		MyRotation.eulerAngles = new Vector3(0, 0, 180);
		ziMoMj.transform.localRotation = MyRotation;
	}
	/// <summary>
	/// Differs from the overload above: it does not move the hand, always plays the animation, and
	/// leaves JingTouTeXiao unchanged.
	/// </summary>
	void ZiMoZaPai(GameObject ziMoMj, DeskDircetion direction,float seconds){
		ZiMoObject = ziMoMj;
		ZimoDirection = direction;
		GameObject hand = null;
		Transform ziMoTransform = null;
		switch (direction) {
		case DeskDircetion.当前:
			ziMoTransform = SelfHandParent["wincard"].transform;
			hand = SelfHand;
		break;
		case DeskDircetion.右边:
			ziMoTransform = RightHandParent["wincard"].transform;
			hand = RightHand;
		break;
		case DeskDircetion.对面:
			ziMoTransform = DmHandParent["wincard"].transform;
			hand = DmHand;
		break;
		case DeskDircetion.左边:
			hand = LeftHand;
			ziMoTransform = LeftHandParent["wincard"].transform;
		break;
		}
		hand.animation.Play("wincard");
		ziMoMj.transform.parent = ziMoTransform;
		ziMoMj.transform.localPosition = Vector3.zero;
		MyRotation.eulerAngles = new Vector3(0, 0, 180);
		ziMoMj.transform.localRotation = MyRotation;
	}
	/// <summary>
	/// Hands the tile stored by ZiMoZaPai to the same seat's tile parent. Reparenting keeps the
	/// world pose, so the tile stays where the hand left it.
	/// </summary>
	public void ZMXieZai(){
		switch (ZimoDirection) {
			case DeskDircetion.当前:
				ZiMoObject.transform.parent = MySPParent.transform;
			break;
			case DeskDircetion.右边:
				ZiMoObject.transform.parent = RightSPParent.transform;
			break;
			case DeskDircetion.对面:
				ZiMoObject.transform.parent = DmSPParent.transform;
			break;
			case DeskDircetion.左边:
				ZiMoObject.transform.parent = LeftSPParent.transform;
			break;
		 }
		// Unity rescales localScale on reparenting to keep the world scale. This line forces unit
		// scale relative to the new parent instead.
		ZiMoObject.transform.localScale = new Vector3(1,1,1);
	}
	public void ZMMaoYan(){
		// The "zhongdapai3" sound is skipped when the effect flag from ZiMoZaPai was set.
		if(!JingTouTeXiao){
			HandOutMJMusicObject.audio.PlayOneShot(HandOutMjClip["zhongdapai3"]);
		}
		StartCoroutine(PengAni(ZiMoObject.transform.position.x, ZiMoObject.transform.position.y, ZiMoObject.transform.position.z, 0.6f));
	}
	/// <summary>
	/// Coroutine that waits the given seconds, then lines up the seat's push hands against its hand
	/// tiles. It stores the seat and win type so that CardPushGuaZai can later choose the same
	/// tiles.
	/// </summary>
	IEnumerator ZiMoTuiPai(DeskDircetion direction, bool isZiMo,List<MaJiang> mjlist,float seconds){
		yield return new WaitForSeconds(seconds);
		ShowHandSkin();
		KTHuPaiDirection = direction;
		HuType = isZiMo;
		// Starts at the extremes so the first tile always wins the Max or Min comparison. 当前 and
		// 右边 use the maximum coordinate; 对面 and 左边 use the minimum.
		float LimitPos = float.MinValue;
		float LimitPos1 = float.MaxValue;
		List<GameObject> shouPaiList = new List<GameObject> ();
		GameObject rightTuiPaiHand = null;
		switch (direction) {
			case DeskDircetion.当前:
				rightTuiPaiHand = SelfHand;
				Debug.Log("==自摸和胡牌的推牌==="+"rightTuiPaiHand.transform.position ==="+rightTuiPaiHand.transform.position);
				shouPaiList.AddRange(MyShouPai);
				if(isZiMo){
					// When isZiMo is true, the last tile is left out of the working list. The
					// seat's list must then be non-empty, or RemoveAt throws.
					shouPaiList.RemoveAt(shouPaiList.Count - 1);
				}
				MyRotation.eulerAngles = new Vector3(0, 0, 0);
				foreach(GameObject ob in MyShouPai){
					LimitPos = Math.Max(LimitPos,ob.transform.position.x);
				}
				Debug.Log("==自摸和胡牌的推牌=="+"LimitPos=="+LimitPos);
			    if (isZiMo) {
				// The hand is offset from the farthest tile. For example, if the rightmost tile is
				// at x=30, the 当前 hand goes to x=10.572 when isZiMo is true and to x=17.22
				// otherwise.
				rightTuiPaiHand.transform.position = new Vector3 (LimitPos - 19.428f, 12.810759f, -49.97456f);
				LeftHandMan.transform.position = new Vector3(-6.9f,  12.727f,  -50);
				// The effect starts only for a full hand: 14 tiles when isZiMo is true, 13
				// otherwise, and only with AllFanShu at 4 or more.
				if(MyShouPai.Count == 14  && AllFanShu >= 4){
					StartCoroutine(DelaySanDian(direction,isZiMo));
				}	
					Debug.Log("==自摸和胡牌的推牌==="+"111111111==="+rightTuiPaiHand.transform.position);
			    } else {
				rightTuiPaiHand.transform.position = new Vector3 (LimitPos - 12.78f, 12.810759f, -49.97456f);
				LeftHandMan.transform.position = new Vector3(-7.17f,  12.727f,  -50);
				if(MyShouPai.Count == 13 && AllFanShu >= 4){
					StartCoroutine(DelaySanDian(direction,isZiMo));
				}
					Debug.Log("==自摸和胡牌的推牌==="+"2222222==="+rightTuiPaiHand.transform.position);
			    }
				break;
			case DeskDircetion.右边:
				rightTuiPaiHand = RightHand;
				shouPaiList.AddRange(RightShouPai);
				if(isZiMo){
					shouPaiList.RemoveAt(shouPaiList.Count - 1);
				}
				MyRotation.eulerAngles = new Vector3(0, 270, 0);
				foreach(GameObject ob in RightShouPai){
					LimitPos = Math.Max(LimitPos,ob.transform.position.z);
				}
				if(isZiMo){
					// On side seats, a single remaining tile moves the hand 2 units closer
					// (15.4279 instead of 17.4279). The 当前 seat has no such case.
					if(shouPaiList.Count == 1){
						rightTuiPaiHand.transform.position = new Vector3(49.97456f, 12.810759f ,LimitPos- 15.4279f);
						LeftHandMan.transform.position = new Vector3(50,   12.78f,  1.5f);
					}else{
						 rightTuiPaiHand.transform.position = new Vector3(49.97456f, 12.810759f, LimitPos - 17.4279f);
						LeftHandMan.transform.position = new Vector3(50,   12.78f,  1.5f);
					}
					if(RightShouPai.Count == 14 && AllFanShu >= 4){
						StartCoroutine(DelaySanDian(direction,isZiMo));
					}
				}else{
					rightTuiPaiHand.transform.position = new Vector3 (49.97456f, 12.810759f, LimitPos - 12.77748f);
					LeftHandMan.transform.position = new Vector3(50,   12.78f,  0);
					if(RightShouPai.Count == 13 && AllFanShu >= 4){
						StartCoroutine(DelaySanDian(direction,isZiMo));
					}
				}
				break;
			case DeskDircetion.对面:
				
				rightTuiPaiHand = DmHand;
				shouPaiList.AddRange(DmShouPai);
				if(isZiMo){
					shouPaiList.RemoveAt(shouPaiList.Count - 1);
				}
				MyRotation.eulerAngles = new Vector3(0, 180, 0);
				foreach(GameObject ob in DmShouPai){
					LimitPos1 = Math.Min(LimitPos1,ob.transform.position.x);
				}
				if(isZiMo){
					if(shouPaiList.Count == 1){
				rightTuiPaiHand.transform.position = new Vector3 (LimitPos1 + 15.4279f, 12.810759f, 49.97456f);
				LeftHandMan.transform.position = new Vector3(-6.1f,  12.810759f,  50);
					}else{
				rightTuiPaiHand.transform.position = new Vector3 (LimitPos1 + 17.4279f, 12.810759f, 49.97456f);
						LeftHandMan.transform.position = new Vector3(2.5f,  12.810759f,  50);
					}
					if(DmShouPai.Count == 14 && AllFanShu >= 4){
						StartCoroutine(DelaySanDian(direction,isZiMo));
					}
				}else{
				rightTuiPaiHand.transform.position = new Vector3 (LimitPos1 + 12.77748f, 12.810759f, 49.97456f);
					LeftHandMan.transform.position = new Vector3(0,  12.810759f,  50);
					if(DmShouPai.Count == 13 && AllFanShu >= 4){
						StartCoroutine(DelaySanDian(direction,isZiMo));
					}
				}
				break;
			case DeskDircetion.左边:
				rightTuiPaiHand = LeftHand;
				shouPaiList.AddRange(LeftShouPai);
				if(isZiMo){
					shouPaiList.RemoveAt(shouPaiList.Count - 1);
				}
				MyRotation.eulerAngles = new Vector3(0, 90, 0);
				foreach(GameObject ob in LeftShouPai){
					LimitPos1 = Math.Min(LimitPos1,ob.transform.position.z);
				}
				if(isZiMo){
					if(shouPaiList.Count == 1){
						rightTuiPaiHand.transform.position = new Vector3(-49.97456f, 12.810759f,    LimitPos1 +15.4279f);
						LeftHandMan.transform.position = new Vector3(-50,   12.918154f,  -1.5f);
					}else{
						rightTuiPaiHand.transform.position = new Vector3(-49.97456f, 12.810759f,LimitPos1 + 17.4279f);
						LeftHandMan.transform.position = new Vector3(-50,   12.918154f,   -1.5f);
					}
					if(LeftShouPai.Count == 14 && AllFanShu >= 4){
						StartCoroutine(DelaySanDian(direction,isZiMo));
					}	
				}else{
				rightTuiPaiHand.transform.position = new Vector3 (-49.97456f, 12.810759f,    LimitPos1 + 12.77748f);
					LeftHandMan.transform.position = new Vector3(-50,   12.918154f,  0);
					if(LeftShouPai.Count == 13 && AllFanShu >= 4){
						StartCoroutine(DelaySanDian(direction,isZiMo));
					}
				}
			break;
		}
		
		// MyRotation holds the seat's yaw set in the switch. That yaw is applied to the left hand
		// only after its position has been chosen.
		LeftHandMan.transform.rotation = MyRotation;
		rightTuiPaiHand.animation.Play("wincardpush");
		// The left hand joins the push only when more than 3 tiles remain after the optional
		// removal.
		if(shouPaiList.Count > 3){
			LeftHandMan.animation.Play("wincardpush_left");
		}
		StartCoroutine(WaitToplayDaopaiMusic());
	}
	/// <summary>
	/// Spawns the effect 0.8 s after being started, plays the "shandian" sound 0.5 s later, and
	/// destroys the effect after another 2.2 s, about 3.5 s in total.
	/// </summary>
	public IEnumerator DelaySanDian(DeskDircetion desk, bool zimo){
		yield return new WaitForSeconds(0.8f);
		GameObject sd = (GameObject)GameObject.Instantiate(Resources.Load("MaJiang/spare2/MJ_ZMSD"));
		// Anchors to the second-to-last tile, or to the third-to-last when zimo is true. The 13-
		// or 14-tile check in ZiMoTuiPai guarantees those indices exist.
		if(!zimo){
		switch(desk){
		case DeskDircetion.当前:
			sd.transform.position = new Vector3(MyShouPai[MyShouPai.Count - 2].transform.position.x - 14.8f,MyShouPai[MyShouPai.Count - 2].transform.position.y + 0.41f,MyShouPai[MyShouPai.Count - 2].transform.position.z + 2.36f);
			break;
		case DeskDircetion.右边:
			// The side seats turn the effect 90 degrees about y to face along their row.
			sd.transform.eulerAngles = new Vector3(0,90,0);
			sd.transform.position = new Vector3(RightShouPai[RightShouPai.Count - 2].transform.position.x + 2.4f,RightShouPai[RightShouPai.Count - 2].transform.position.y + 0.3f,RightShouPai[RightShouPai.Count - 2].transform.position.z - 4.86f);
			break;
		case DeskDircetion.对面:
			sd.transform.position = new Vector3(DmShouPai[DmShouPai.Count - 2].transform.position.x + 5f,DmShouPai[DmShouPai.Count - 2].transform.position.y + 0.26f ,DmShouPai[DmShouPai.Count - 2].transform.position.z + 2.5f);
			break;
		case DeskDircetion.左边:
			sd.transform.eulerAngles = new Vector3(0,90,0);
			sd.transform.position = new Vector3(LeftShouPai[LeftShouPai.Count - 2].transform.position.x + 2.4f,LeftShouPai[LeftShouPai.Count - 2].transform.position.y + 0.3f,LeftShouPai[LeftShouPai.Count - 2].transform.position.z + 14.8f);
			break;
		}
		}else if(zimo){
			switch(desk){
			case DeskDircetion.当前:
				sd.transform.position = new Vector3(MyShouPai[MyShouPai.Count - 3].transform.position.x - 14.8f,MyShouPai[MyShouPai.Count - 3].transform.position.y + 0.41f,MyShouPai[MyShouPai.Count - 3].transform.position.z + 2.36f);
				break;
			case DeskDircetion.右边:
				sd.transform.eulerAngles = new Vector3(0,90,0);
				sd.transform.position = new Vector3(RightShouPai[RightShouPai.Count - 3].transform.position.x + 2.4f,RightShouPai[RightShouPai.Count - 3].transform.position.y + 0.3f,RightShouPai[RightShouPai.Count - 2].transform.position.z - 4.86f);
				break;
			case DeskDircetion.对面:
				sd.transform.position = new Vector3(DmShouPai[DmShouPai.Count - 3].transform.position.x + 5f,DmShouPai[DmShouPai.Count - 3].transform.position.y + 0.26f ,DmShouPai[DmShouPai.Count - 2].transform.position.z + 2.5f);
				break;
			case DeskDircetion.左边:
				sd.transform.eulerAngles = new Vector3(0,90,0);
				sd.transform.position = new Vector3(LeftShouPai[LeftShouPai.Count - 3].transform.position.x + 2.4f,LeftShouPai[LeftShouPai.Count - 3].transform.position.y + 0.3f,LeftShouPai[LeftShouPai.Count - 2].transform.position.z + 14.8f);
				break;
			}
		}
		yield return new WaitForSeconds(0.5f);
		// This replaces the source's current clip rather than playing a one-shot, so any clip
		// already playing on it stops.
		AnimationMusicObject.audio.clip = AnimationMusicClip["shandian"];
		AnimationMusicObject.audio.Play();
		yield return new WaitForSeconds(2.2f);
		Destroy(sd);
	}
	/// <summary>
	/// Reattaches the seat chosen by ZiMoTuiPai onto the numbered push bones. It drops the last
	/// tile under the same HuType rule, so both methods see the same list.
	/// </summary>
	public void CardPushGuaZai(){
		List<GameObject> shouPaiList = new List<GameObject>() ;
		switch (KTHuPaiDirection){
			case DeskDircetion.当前:
				shouPaiList.AddRange(MyShouPai);
			break;
			case DeskDircetion.右边:
				shouPaiList.AddRange(RightShouPai);
			break;
			case DeskDircetion.对面:
				shouPaiList.AddRange(DmShouPai);
			break;
			case DeskDircetion.左边:
				shouPaiList.AddRange(LeftShouPai);
			break;
		}
		if(HuType){
			shouPaiList.RemoveAt(shouPaiList.Count - 1);
		}
		
		GameObject pushParent = null;
		Debug.Log("==胡牌推牌挂载==="+"2222222===");
		int wincardNum = 12;
		// The loop walks the list from the end: i=0 puts the last tile on "wincardpush12", and i=1
		// puts the one before it on "wincardpush11". A 13-tile list therefore ends on
		// "wincardpush0".
		for (int i = 0; i <= shouPaiList.Count - 1; i++) {
			int j = shouPaiList.Count - 1;
			// Only the local seat on a non-zimo win gets layer 0 and the colour and emission of
			// LeftShouPai[0]'s material. That requires LeftShouPai to be non-empty.
			if(KTHuPaiDirection == DeskDircetion.当前 && !HuType)
			{
				shouPaiList[j - i].layer = 0;
				shouPaiList[j - i].renderer.material.SetColor("_Color",LeftShouPai[0].renderer.material.color);
				shouPaiList[j - i].renderer.material.SetFloat("_Emission",LeftShouPai[0].renderer.material.GetFloat("_Emission"));
			}
				switch (KTHuPaiDirection) {
				case DeskDircetion.当前:
					pushParent = SelfHandParent["wincardpush" + (wincardNum - i)];
				break;
				case DeskDircetion.右边:
					pushParent = RightHandParent["wincardpush" + (wincardNum - i)];
				break;
				case DeskDircetion.对面:
					pushParent = DmHandParent["wincardpush" + (wincardNum - i)];
				break;
				case DeskDircetion.左边:
					pushParent = LeftHandParent["wincardpush" + (wincardNum - i)];
				break;
			}
				// Each bone is tilted 90 degrees about x before the tile is parented. The tile
				// keeps its world rotation, and only its position is zeroed.
				MyRotation.eulerAngles = new Vector3(90, 0, 0);
				pushParent.transform.localRotation = MyRotation;
				shouPaiList[j - i].transform.parent = pushParent.transform;
				shouPaiList[j - i].transform.localPosition = Vector3.zero;
		}
		Debug.Log("==胡牌推牌挂载==="+"333333===");
		Debug.Log("==自摸和胡牌的推牌==="+"SelfHand.transform.position ==="+SelfHand.transform.position);
	}

	/// <summary>
	/// PlayOneShot layers the sound over whatever the source is already playing.
	/// </summary>
	IEnumerator WaitToplayDaopaiMusic(){
		yield return new WaitForSeconds(0.6f);
		AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["daopai"]);
	}
		
	IEnumerator PengSound(){
		yield return new WaitForSeconds(0.5f);
		AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["mjpengzhuang"]);
	}
		
	//开听的时候变成倒牌
	IEnumerator KouTingDaoPai(DeskDircetion direction, float seconds){
		// WaitForSeconds(0) still yields one frame, so the 当前 seat waits one extra frame before
		// the shared 1-second delay.
		if(direction == DeskDircetion.当前){
			yield return new WaitForSeconds(0);
		}
			yield return new WaitForSeconds(1f);
		// Here LimitPos collects the minimum and LimitPos1 the maximum, the reverse of ZiMoTuiPai.
		float LimitPos = float.MaxValue;
		float LimitPos1 = float.MinValue;
		GameObject rightTuiPaiHand = null;
		KTHuPaiDirection = direction;
		bool bMoveLeftHand = false;
		switch (direction) {
			case DeskDircetion.右边:
				rightTuiPaiHand = RightHand;
				MyRotation.eulerAngles = new Vector3(0, 270, 0);
				foreach(GameObject ob in RightShouPai){
					LimitPos1 = Math.Max(LimitPos1,ob.transform.position.z);
				}
				// The hand is placed a fixed 9 units in from the farthest tile. For example, with
				// the farthest right-seat tile at z=20, the hand goes to z=11.
				rightTuiPaiHand.transform.position = new Vector3 (49.97456f, 12.810759f, LimitPos1 - 9);
				LeftHandMan.transform.position = new Vector3(50,  12.9f,   2.7f);
				// As in ZiMoTuiPai, the left hand animates only for more than 3 tiles.
				if(RightShouPai.Count > 3){
					bMoveLeftHand = true;
				}
				break;
			case DeskDircetion.对面:
				rightTuiPaiHand = DmHand;
				MyRotation.eulerAngles = new Vector3(0, 180, 0);
				foreach(GameObject ob in DmShouPai){
					LimitPos = Math.Min(LimitPos,ob.transform.position.x);
				}
			rightTuiPaiHand.transform.position = new Vector3(LimitPos + 9, 12.810759f, 49.97456f);
				LeftHandMan.transform.position = new Vector3(2.7f,  12.9f,   50);
				if(DmShouPai.Count > 3){
					bMoveLeftHand = true;
				}
				break;
			case DeskDircetion.左边:
				rightTuiPaiHand = LeftHand;
				MyRotation.eulerAngles = new Vector3(0, 90, 0);
				foreach(GameObject ob in LeftShouPai){
					LimitPos = Math.Min(LimitPos,ob.transform.position.z);
				}
				rightTuiPaiHand.transform.position = new Vector3 (-49.97456f, 12.810759f, LimitPos + 9);
				LeftHandMan.transform.position = new Vector3(-50,   12.9f,  2.7f);
				if(LeftShouPai.Count > 3){
					bMoveLeftHand = true;
				}
				break;
		}
		LeftHandMan.transform.rotation = MyRotation;
		rightTuiPaiHand.animation.Play("rightbackcard");
		if(bMoveLeftHand){
			LeftHandMan.animation.Play("leftbackcard");
		}
		StartCoroutine(WaitToplayDaopaiMusic());
	}
	/// <summary>
	/// Counterpart of CardPushGuaZai for the "losecardpush" bones. It returns at once for the 当前
	/// seat and does not change the bones' rotation.
	/// </summary>
	public void KouTingGuaZai(){
		List<GameObject> shouPaiList = new List<GameObject>();
		switch (KTHuPaiDirection){
			case DeskDircetion.当前:
				return;
			case DeskDircetion.右边:
				shouPaiList.AddRange(RightShouPai);
			break;
			case DeskDircetion.对面:
				shouPaiList.AddRange(DmShouPai);
			break;
			case DeskDircetion.左边:

				shouPaiList.AddRange(LeftShouPai);

			break;
		}
			GameObject pushParent = null;
		int num = 12;
			// num is post-decremented, so the last tile takes "losecardpush12", the one before it
			// "losecardpush11", and so on down to 0 for 13 tiles.
			for(int i = shouPaiList.Count - 1; i >= 0; i --){
				switch(KTHuPaiDirection){
					case DeskDircetion.右边:
						pushParent = RightHandParent["losecardpush" + (num--)];
						break;
					case DeskDircetion.对面:
						pushParent = DmHandParent["losecardpush" + (num--)];
						break;
					case DeskDircetion.左边:
						pushParent = LeftHandParent["losecardpush" + (num--)];
					break;
				}
				shouPaiList[i].transform.parent = pushParent.transform;
				shouPaiList[i].transform.localPosition = Vector3.zero;
		}
	}
	/// <summary>
	/// Returns each tile of the recorded seat to that seat's tile parent and resets it to the
	/// seat's yaw. The 当前 seat has no case, so nothing happens for it.
	/// </summary>
	public void KouTingXieZai(){
		switch (KTHuPaiDirection){
			case DeskDircetion.右边:
				MyRotation.eulerAngles = new Vector3(0, 270, 0);
				RightShouPai.ForEach((item) =>{
					item.transform.parent = RightSPParent.transform;
					item.transform.localRotation = MyRotation;
				});
			break;
			case DeskDircetion.对面:
				MyRotation.eulerAngles = new Vector3(0, 180, 0);
				DmShouPai.ForEach((item) =>{
					item.transform.parent = DmSPParent.transform;
					item.transform.localRotation = MyRotation;
				});
			break;
			case DeskDircetion.左边:
				MyRotation.eulerAngles = new Vector3(0, 90, 0);
				LeftShouPai.ForEach((item) =>{
					item.transform.parent = LeftSPParent.transform;
					item.transform.localRotation = MyRotation;
				});
			break;
		}
	}
	void Awake () {
		// Requests a windowed 1024x768 resolution.
		Screen.SetResolution(1024,768,false);
		
		foreach (Camera cam in Camera.allCameras) {
			if(cam.name  == "Main Camera" || cam.name  == "Main Camera" || cam.name  == "Second Camera" ||cam.name  == "Second Camera1" || cam.name  == "Second Camera2" || cam.name == "UICamera"){
			// Setting aspect overrides Unity's automatic aspect for these named cameras, so they
			// render at 16:9 whatever the window shape.
			cam.aspect = 16f/9;//多分辨率相机调节
			}
		}
		Application.targetFrameRate = 60;
		Application.runInBackground = true;
		// -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen from dimming.
		Screen.sleepTimeout = -1;
		// Outside the editor, a missing connection logs, disconnects and returns before started is
		// set and before Init runs.
		if(!SmartClient.IsConnected() && !Application.isEditor){
			Common.Log("进入游戏丢失链接.......");
			Common.DisConnectServer();
			return;
		}
		// Game data is requested only when neither IsYiQuanSai nor IsReconnect is set.
		if(!GlobalClass.IsYiQuanSai && !GlobalClass.IsReconnect){
			SendData(301, 51);
			Common.Log("请求游戏数据");
		}
		started = true;
		Init();
		GlobalClass.IsStartHeartSend = false;
		StartCoroutine(YBMJ_announcementView.ReBroadcast());
		StartCoroutine(ChangeRightPos());
	}
	public override void OnApplicationQuit() {
		base.OnApplicationQuit();
		CloseHelp();
	}
	void Update() {
		// TheTime cycles through 0 to 3, advancing once per changeInterval seconds. For example,
		// with changeInterval 0.5 at Time.time 3.2, (int)6.4 = 6, and 6 % 4 = 2.
		TheTime = ((int)(Time.time / changeInterval)) % 4;
		// Unloads unused assets every 60th frame, about once a second at the 60 fps target set in
		// Awake.
		if (Time.frameCount % 60 == 0) {
			Resources.UnloadUnusedAssets();
		}
		PlayingPaiQiang();
	// Each flag gates a per-frame step, while MoveEndUpDate runs on every frame.
	if (IsEndTouzi) {
		ShouPaiDonghua();
	}
	if (IsMoveRightShouPai) {
		MoveRightShouPai();
	}
	if (IsMoveLeftShouPai) {
		MoveLeftShouPai();
	}
	if (IsMoveDmShouPai) {
		MoveDmShouPai();
	}
	MoveEndUpDate();
	}
	public override void OnConnectionLost() {
		base.OnConnectionLost();
	}
	public void YOUNG_MAN_GAME_TIME_EXPIRED(object message) {
		Debug.Log("===532====YOUNG_MAN_GAME_TIME_EXPIRED===YOUNG_MAN_GAME_TIME_EXPIRED==1111111111111111111111111111111111111=");
		NGUITools.SetActive(XiaXianTip,true);
	}
	public override void UserForceExit(object message) {
	}
	/// <summary>
	/// Joins that arrive while gameStatus is Ending are queued in UserEnterList; at any other time
	/// they are handled at once.
	/// </summary>
	public override void UserJoin(object message) {
		if (gameStatus == GameStatus.Ending) {
			UserEnterList.Add(message);
		}else {
			UserEnterHelp(message);
		}
	}
	public override void UserLeave(object message) {
        // The message must be a byte[]; otherwise the cast throws.
        MessageStruct.UserAction userLeftaction = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);
		// The panel is shown only when the player at station 0 leaves, the desk's guiBin flag is
		// set, and no desk change is in progress.
		if(userLeftaction.station == 0 && GlobalClass.CurrenDeskInfo.guiBin && !BChangeDesk){
			NGUITools.SetActive(fangzhulikai,true);
			// Assigning onClick with = replaces any earlier handler, so repeated leaves do not
			// stack listeners.
			UIEventListener.Get(Common.FindChild(fangzhulikai,"queren")).onClick = (go) =>{
				NGUITools.SetActive(fangzhulikai,false);
			};
			if(!GlobalClass.CurrentRoomInfo.bMatchRoom){
				StartCoroutine(ChangDeskInfo(RoomText, 2.0f));
			}
		}
		// default(GameStatus) is the enum's zero value. In any other status the leave is queued,
		// which differs from UserJoin, where only Ending queues.
		if(gameStatus != default(GameStatus)){
			UserLeaveList.Add(message);
		}
		else {
			UserLeaveHelp(message);
		} 
	}
	
	/// <summary>
	/// Three outcomes: an IsYiQuanSai game quits to "Hall", a normal leave quits to "YbmjRoom", and
	/// a desk change clears the table and sends a quick JoinDesk request. isSit is true only when
	/// status is 2.
	/// </summary>
	public override void LeaveDeskResult(object message){
		MessageStruct.UserLeftAction data = DataParse.AnalysisData<MessageStruct.UserLeftAction>((byte[])message);
		bool isSit = false;
		if(data.status == 2){
			isSit = true;
		}
		if(GlobalClass.IsYiQuanSai){
			ProcessQuit(ref ShowExitDiag,"Hall",isSit);
		}else if(!BChangeDesk){
			ProcessQuit(ref ShowExitDiag,"YbmjRoom",isSit);
		}else {
			// Clears every occupied seat except the local player's own index.
			for(int i = 0; i < GlobalClass.CurrenDeskInfo.UserList.Length; i ++){
				if(GlobalClass.CurrenDeskInfo.UserList[i] != null && (int)GlobalClass.CurrentPlayer.DeskIndex != i){
					DestoryHand(i);
					UserLeave(i);
				}
			}
				// ZiMoTuiPai and KouTingDaoPai move LeftHandMan, so it has to be assigned again
				// before they run.
				if(LeftHandMan != null){
					Destroy(LeftHandMan);
				}
				if(LeftHandWoman != null){
					Destroy(LeftHandWoman);
				}
			MessageStruct.JoinDesk joindesk = new MessageStruct.JoinDesk();
			joindesk.quickJoin = 1;
			SendData(joindesk,300,30);
		}
	}
	public override void UserCut(object message){
		
	}
	/// <summary>
	/// Lights the station, shows the "ready" flash (except when IsYiQuanSai is set), and marks the
	/// matching seat's player as ready.
	/// </summary>
	public override void UserReady(object message) {
		MessageStruct.UserAction readyResult = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);
		LightColor(readyResult.station, true);
		DeskDircetion direction = getPlayerDirection(readyResult.station);
		if(!GlobalClass.IsYiQuanSai){
		StartCoroutine(LanPaiTishiFlash("ready", direction));
		}
		switch (direction) {
		case DeskDircetion.当前:
			GlobalClass.CurrentPlayer.IsReady = true;
			break;
		case DeskDircetion.左边:
			LeftPlayer.IsReady = true;
			break;
		case DeskDircetion.对面:
			DmPlayer.IsReady = true;
			break;
		case DeskDircetion.右边:
			RightPlayer.IsReady = true;
			break;
		}
	}
	public override void UserEnterRoom(object message) {
		base.UserEnterRoom(message);
	}
}
