/*
 * Drives the local player's prompts after claims and draws, the winning-tile hint panel, the
 * camera move for a big win, hand startup, voice clips and reconnect table state for the partial
 * Main class. OpenDoorAngang and OpenDoorPiaoTing first flag hintable hand tiles. They then ask
 * HuPaiRule for concealed gangs, gangs from melds and piao-ting tiles, and pass any non-empty
 * lists to a delayed coroutine that numbers each offered action slot before LanPaiTimer(true)
 * starts. HuPaiTiShi and TingPaiAfterTip fill the DuoXuan panel from a template tile, cloning
 * extra tiles into HuPaiTipOjbect, and IsExistPai marks tiles whose four copies are all visible.
 * RemoveHuPaiTiShi must run between fills because both fills shift right_hu from wherever it
 * currently sits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Main : GameParent
{
	#region////---开门----杠----

	/// <summary>
	/// 开门暗杠
	/// </summary>
	/// <returns></returns>
	private bool OpenDoorAngang()
	{
		//-------胡牌提示-------
		OpenDoorHuPaiTip();
		//----------------
		if (GangNum % 2 == 1 && PaiQiangNum < 6 || GangNum % 2 == 0 && PaiQiangNum < 7)
		{
			// The threshold is 6 when GangNum is odd and 7 when it is even. For example, GangNum 1
			// with PaiQiangNum 5 returns here, so no gang is offered, but the hint flags set just
			// above stay in place.
			return false;
		}

		// A finished game offers nothing. This check comes after the wall check, so either one can
		// end the method with false.
		if (gameStatus != GameStatus.Ending)
		{
			// Sorts a copy so ShouPaiAnGang gets an ordered hand while MyListMajiang keeps its
			// order; JianGang below receives the unsorted list.
			var shouPai = new List<MaJiang>(MyListMajiang);
			shouPai.Sort();
			//暗杠计算
			List<MaJiang> AnGangList = HuPaiRule.Default.ShouPaiAnGang(shouPai);
			//检杠
			List<MaJiang> PengGangList = HuPaiRule.Default.JianGang(MyListLanPaiMJs, MyListMajiang);
			//检杠
			if (AnGangList.Count > 0 || PengGangList.Count > 0)
			{
				// Returns true as soon as the coroutine is queued; the gang actions themselves are
				// set up 1.3 seconds later.
				StartCoroutine(DelayerGang(AnGangList, PengGangList));
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// 开门暗杠后续
	/// </summary>
	/// <param name="pengGangList"></param>
	/// <returns></returns>
	private IEnumerator DelayerGang(List<MaJiang> anGangList, List<MaJiang> pengGangList)
	{
		yield return new WaitForSeconds(1.3f);
		// lanPaiNum is the slot number handed to each action. With both lists non-empty, the
		// concealed gang gets slot 1 and the meld gang slot 2; with only a meld gang, that gang
		// gets slot 1.
		int lanPaiNum = 0;
		if (anGangList.Count > 0)
		{
			lanPaiNum++;
			AnGangActionBefore(lanPaiNum, anGangList);
		}
		if (pengGangList.Count > 0)
		{
			lanPaiNum++;
			JianGangAction(pengGangList, lanPaiNum);
			Common.Log("============================>检杠");
		}

		// The timer starts after the actions are set up; the caller only starts this coroutine
		// when at least one list is non-empty.
		LanPaiTimer(true);
	}
	#endregion

	#region///---拉牌杠操作---
	/// <summary>
	/// 暗杠
	/// </summary>
	/// <param name="anGangList"></param>
	/// <returns></returns>
	private IEnumerator DelayerAnGang(List<MaJiang> anGangList)
	{
		//暗杠后不能出牌
		CanOutCard = false;
		// CanOutCard was cleared before the wait, so discards stay blocked during this second; the
		// concealed gang always takes slot 1 here.
		yield return new WaitForSeconds(1.0f);
		AnGangActionBefore(1, anGangList);
		LanPaiTimer(true);
	}
	#endregion

	#region//----飘听----
	/// <summary>
	/// 开门暗杠，杠，，检杠
	/// </summary>
	/// <returns></returns>
	private bool OpenDoorPiaoTing()
	{
		//-------------
		OpenDoorHuPaiTip();
		//----------------
		//飘听牌计算
		List<MaJiang> HuPiaoTingList = new List<MaJiang>();
		//飘听牌计算
		var shouPai = new List<MaJiang>(MyListMajiang);
		// The sorted copy goes only to ShouPaiAnGang, while PiaoTing and JianGang are given the
		// unsorted hand.
		shouPai.Sort();
		HuPiaoTingList = HuPaiRule.Default.PiaoTing(MyListMajiang, MyListLanPaiMJs);
		//暗杠计算
		List<MaJiang> MyAnGangList = HuPaiRule.Default.ShouPaiAnGang(shouPai);
		//检杠
		List<MaJiang> MyPengGangList = HuPaiRule.Default.JianGang(MyListLanPaiMJs, MyListMajiang);
		// Below the lower threshold (5 for odd GangNum, 6 for even) only a piao-ting can be
		// offered. The gang lists are still passed on, but DelayerPiaoTing filters them out with
		// the same test. This branch does not look at gameStatus.
		if (GangNum % 2 == 1 && PaiQiangNum < 5 || GangNum % 2 == 0 && PaiQiangNum < 6)
		{
			if (HuPiaoTingList.Count > 0)
			{
				StartCoroutine(DelayerPiaoTing(MyAnGangList, MyPengGangList, HuPiaoTingList));
				return true;
			}
			return false;
		}
		// With enough wall left, any of the three lists triggers the prompt, unless the game is
		// ending.
		if (gameStatus != GameStatus.Ending)
		{
			//开门暗杠，杠，，检杠
			if (HuPiaoTingList.Count > 0 || MyPengGangList.Count > 0 || MyAnGangList.Count > 0)
			{
				StartCoroutine(DelayerPiaoTing(MyAnGangList, MyPengGangList, HuPiaoTingList));
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// 开门暗杠，杠，，检杠后续
	/// </summary>
	/// <param name="pengGangList"></param>
	/// <returns></returns>
	private IEnumerator DelayerPiaoTing(List<MaJiang> anGangList, List<MaJiang> pengGangList, List<MaJiang> tingPaiList)
	{
		yield return new WaitForSeconds(1.3f);
		int lanPaiNum = 0;
		if (anGangList.Count > 0)
		{
			// Rechecks the wall threshold after the 1.3 second wait, using the PaiQiangNum current
			// at that moment. The meld-gang check below does the same, so a gang found earlier can
			// be dropped here.
			if (GangNum % 2 == 1 && PaiQiangNum >= 5 || GangNum % 2 == 0 && PaiQiangNum >= 6)
			{
				lanPaiNum++;
				AnGangActionBefore(lanPaiNum, anGangList);
			}
		}
		if (pengGangList.Count > 0)
		{
			if (GangNum % 2 == 1 && PaiQiangNum >= 5 || GangNum % 2 == 0 && PaiQiangNum >= 6)
			{
				lanPaiNum++;
				JianGangAction(pengGangList, lanPaiNum);
			}
		}
		if (tingPaiList.Count > 0)
		{
			// Piao-ting takes whatever slot follows the gangs that passed, e.g. slot 3 when both
			// gangs were offered and slot 1 when neither was.
			lanPaiNum++;
			PiaoTingActionBefore(tingPaiList, lanPaiNum);
			Common.Log("============================>飘听听牌");
		}

		LanPaiTimer(true);
	}
	#endregion

	#region////---胡牌提示-----

	/// <summary>
	/// 胡牌提示
	/// </summary>
	/// <param name="mjObject">出到大道上的牌</param>
	/// <returns></returns>
	public void HuPaiTiShi(GameObject mjObject, int piaoTingType)
	{
		// Copies the hand and removes the chosen tile, so HuTiShiList evaluates the hand as it
		// would be after discarding it; List.Remove drops only the first equal tile.
		List<MaJiang> currentShouPai = new List<MaJiang>(MyListMajiang);
		MaJiang currentMj = mjObject.GetComponent<MjValueAttribute>().MjAttribute;
		currentShouPai.Remove(currentMj);
		List<MaJiang> HuShenMjList = HuPaiRule.Default.HuTiShiList(currentShouPai, MyListLanPaiMJs, piaoTingType);
		// Tiles past index 9 pull the panel left by 2 units per hint beyond two. For example,
		// index 11 with 3 hints puts it at x + 4 - 2 = x + 2; otherwise it sits 6.3 to the right
		// of the tile.
		if (MyShouPai.IndexOf(mjObject) > 9)
		{
			DuoXuan["hupaitishi"].transform.position = new Vector3(mjObject.transform.position.x + 4.0f - ((HuShenMjList.Count - 2) * 2), 5.936298f, -34f);
		}
		else
		{
			DuoXuan["hupaitishi"].transform.position = new Vector3(mjObject.transform.position.x + 6.3f, 5.936298f, -34f);
		}
		Vector3 pos = DuoXuan["right_hu"].transform.localPosition;
		// The shift is added to right_hu's current position, so 3 hints move it 15 further.
		// RemoveHuPaiTiShi restores it, and without that the shifts would stack across calls.
		DuoXuan["right_hu"].transform.localPosition = new Vector3(pos.x + (HuShenMjList.Count - 1) * 7.5f, pos.y, pos.z);
		float labelPos = 0;
		// Centers the title over tiles spaced 1.5 apart, halving with integer division. 4 hints
		// give -7.431234 + 2 * 1.5 - 0.75 = -5.181234, and 3 hints give -7.431234 + 1 * 1.5 =
		// -5.931234.
		if (HuShenMjList.Count % 2 == 0)
		{
			labelPos = -7.431234f + HuShenMjList.Count / 2 * 1.5f - 0.75f;
		}
		else
		{
			labelPos = -7.431234f + (HuShenMjList.Count - 1) / 2 * 1.5f;
		}
		DuoXuan["title_hu"].transform.localPosition = new Vector3(labelPos, 1.172481f, 0.4705009f);

		DuoXuan["hupaitishi"].SetActiveRecursively(true);

		// The template nopai marker is hidden first and shown again only if the first hint tile is
		// used up.
		DuoXuan["nopai"].active = false;
		for (int i = 0; i < HuShenMjList.Count; i++)
		{
			if (i == 0)
			{
				// The first hint reuses the template tile. Its texture offset takes the column
				// from Num (Num 1 gives 0, Num 9 gives 8/9) and the row from Suite, where (80 -
				// Suite) / 16 truncates as integers before the division by 5f.
				DuoXuan["tishipai"].renderer.material.SetTextureOffset("_MainTex",
					new Vector2((HuShenMjList[i].Num - 1) / 9f, (80 - HuShenMjList[i].Suite) / 16 / 5f));
				if (IsExistPai(HuShenMjList[i]))
				{
					//-----提示剩余牌数---
					DuoXuan["nopai"].active = true;
				}
			}
			else
			{
				// Later hints are clones of the template placed 1.5 * i to its right in the
				// panel's local space, e.g. the third hint at +3.0. Each clone goes into
				// HuPaiTipOjbect so RemoveHuPaiTiShi can destroy it.
				Vector3 pos1 = DuoXuan["tishipai"].transform.localPosition;
				Vector3 scale = DuoXuan["tishipai"].transform.localScale;
				pos1.x = pos1.x + 1.5f * i;
				GameObject cardtip = (GameObject)Instantiate(DuoXuan["tishipai"]);
				cardtip.transform.parent = DuoXuan["hupaitishi"].transform;
				cardtip.transform.localPosition = pos1;
				cardtip.transform.localScale = scale;
				cardtip.name = "hupaiTip_" + i;
				cardtip.transform.localScale = scale;
				HuPaiTipOjbect.Add(cardtip);
				cardtip.renderer.material.SetTextureOffset("_MainTex",
					new Vector2((HuShenMjList[i].Num - 1) / 9f, (80 - HuShenMjList[i].Suite) / 16 / 5f));
				if (IsExistPai(HuShenMjList[i]))
				{
					// A used-up hint gets its own cloned nopai marker at the same 1.5 * i offset,
					// also tracked for removal.
					GameObject nopai = (GameObject)Instantiate(DuoXuan["nopai"]);
					nopai.transform.parent = DuoXuan["hupaitishi"].transform;
					Vector3 pos2 = DuoXuan["nopai"].transform.localPosition;
					Vector3 scale2 = DuoXuan["nopai"].transform.localScale;
					pos2.x = pos2.x + 1.5f * i;
					nopai.transform.localPosition = pos2;
					nopai.transform.localScale = scale2;
					nopai.name = "nopai_" + i;
					HuPaiTipOjbect.Add(nopai);
				}
			}
		}
		// When the chosen tile is the last one of a 14-tile hand, the panel's world x is replaced
		// by 9 - Count * 1.5 (2 hints give 6). This overrides the placement chosen above.
		if (MyShouPai.Count == 14 && mjObject.Equals(MyShouPai[MyShouPai.Count - 1]))
		{
			float DuoXuanxPos = 9.0f - HuShenMjList.Count * 1.5f;
			DuoXuan["hupaitishi"].transform.position = new Vector3(DuoXuanxPos, DuoXuan["hupaitishi"].transform.position.y,
				DuoXuan["hupaitishi"].transform.position.z);
		}
	}

	public void HuPaiTiShi(GameObject mjObject)
	{
		// Uses the current PiaoTingIngType as the piao-ting mode.
		HuPaiTiShi(mjObject, PiaoTingIngType);
	}

	/// <summary>
	/// 判断胡牌提示的牌是否已经打完
	/// </summary>
	/// <param name="mj"></param>
	/// <returns></returns>
	private bool IsExistPai(MaJiang mj)
	{
		// IsExist is never set, so reaching the end returns false, meaning fewer than four copies
		// were counted.
		bool IsExist = false;
		// num accumulates across all sources below. Each loop returns true as soon as the running
		// total reaches 4, e.g. two in hand, one in melds and one discard.
		int num = 0;
		//------自己------
		foreach (MaJiang mjItem in MyListMajiang)
		{
			if (mjItem.Equals(mj))
			{
				num++;
			}
			if (num == 4)
			{
				return true;
			}
		}

		foreach (MaJiang mjItem in MyListLanPaiMJs)
		{
			if (mjItem.Equals(mj))
			{
				num++;
			}
			if (num == 4)
			{
				return true;
			}
		}

		// In each seat's discard pile, tiles flagged LanPai are skipped; each seat's LanPai
		// dictionary is counted in full.
		foreach (var myOutmjItem in MyOutMJs.Values)
		{
			if (myOutmjItem.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj) &&
				!myOutmjItem.GetComponent<MjValueAttribute>().MjAttribute.LanPai)
			{
				num++;
			}
			if (num == 4)
			{
				return true;
			}
		}

		//-----右边----------
		foreach (var myOutmjItem in RightPlayerOutMJs.Values)
		{
			if (myOutmjItem.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj) &&
				!myOutmjItem.GetComponent<MjValueAttribute>().MjAttribute.LanPai)
			{
				num++;
			}
			if (num == 4)
			{
				return true;
			}
		}

		foreach (var myOutmjItem in RightLanPaiMJs.Values)
		{
			if (myOutmjItem.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj))
			{
				num++;
			}
			if (num == 4)
			{
				return true;
			}
		}

		//-----------对面-------------
		foreach (var myOutmjItem in OppositePlayerOutMJs.Values)
		{
			if (myOutmjItem.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj) &&
				!myOutmjItem.GetComponent<MjValueAttribute>().MjAttribute.LanPai)
			{
				num++;
			}
			if (num == 4)
			{
				return true;
			}
		}

		foreach (var myOutmjItem in DmLanPaiMJs.Values)
		{
			if (myOutmjItem.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj))
			{
				num++;
			}
			if (num == 4)
			{
				return true;
			}
		}

		//-------左边--------
		foreach (var myOutmjItem in LeftPlayerOutMJs.Values)
		{
			if (myOutmjItem.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj) &&
				!myOutmjItem.GetComponent<MjValueAttribute>().MjAttribute.LanPai)
			{
				num++;
			}
			if (num == 4)
			{
				return true;
			}
		}

		foreach (var myOutmjItem in LeftLanPaiMJs.Values)
		{
			if (myOutmjItem.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj))
			{
				num++;
			}
			if (num == 4)
			{
				return true;
			}
		}

		return IsExist;
	}

	public void RemoveHuPaiTiShi()
	{
		// Only tracked clones are destroyed; the template tile and template nopai stay and are
		// hidden along with the panel.
		foreach (GameObject item in HuPaiTipOjbect)
		{
			Destroy(item);
		}
		HuPaiTipOjbect.Clear();
		// Restores right_hu to a fixed local position, undoing the cumulative shift applied in
		// HuPaiTiShi and TingPaiAfterTip.
		DuoXuan["right_hu"].transform.localPosition = new Vector3(11.20027f, 0, 2.755455f);
		DuoXuan["hupaitishi"].SetActiveRecursively(false);
	}


	/// <summary>
	/// 开门，暗杠，杠，检杠    胡牌提示
	/// </summary>
	private void OpenDoorHuPaiTip()
	{
		//别人可能出牌，看看提示里有没有
		List<MaJiang> HuShenMjList = HuPaiRule.Default.KaiMenTingPai(MyListMajiang, MyListLanPaiMJs);
		//飘听牌计算
		List<MaJiang> HuPiaoTingList = HuPaiRule.Default.PiaoTing(MyListMajiang, MyListLanPaiMJs);
		// Returns without flagging anything when KaiMenTingPai finds nothing, even if PiaoTing
		// found tiles.
		if (HuShenMjList.Count <= 0)
		{
			return;
		}
		List<MaJiang> huShenBiao = new List<MaJiang>();
		foreach (GameObject mahjong in MyShouPai)
		{
			MaJiang mj = mahjong.GetComponent<MjValueAttribute>().MjAttribute;
			//如果就他能胡，那就让他点牌就胡牌
			if (HuShenMjList.Contains(mj) || HuPiaoTingList.Contains(mj))
			{
				// MjAction is added on demand so the flag can be set on any hand tile; flags
				// already set on other tiles are not cleared here.
				if (mahjong.GetComponent<MjAction>() == null)
				{
					mahjong.AddComponent<MjAction>();
				}
				MjAction ma = mahjong.GetComponent<MjAction>();
				ma.IsHuPaiTiShi = true;
			}
			huShenBiao.Add(mj);
		}


	}

	#endregion

	#region///---计算所听牌------
	public void TingPaiAfterTip()
	{
		Debug.Log("===========HuListTip.Count===="+"111"+"=====" + HuListTip.Count+"==PiaoTingIngType=="+PiaoTingIngType);
		// An empty HuListTip rebuilds the whole panel; otherwise only the used-up markers are
		// refreshed.
		if (HuListTip.Count == 0)
		{
			RemoveHuPaiTiShi();
			List<MaJiang> currentShouPai = new List<MaJiang>(MyListMajiang);
			// Sizes 2, 5, 8, 11 and 14 are three times n plus two, a hand still holding a tile to
			// discard, so MustOutPai is removed first; e.g. 14 tiles become 13 before HuTiShiList
			// runs.
			if (currentShouPai.Count == 2 || currentShouPai.Count == 5 || currentShouPai.Count == 8 || currentShouPai.Count == 11 || currentShouPai.Count == 14)
			{
				currentShouPai.Remove(MustOutPai);
			}
			//别人可能出牌，看看提示里有没有
			HuListTip = HuPaiRule.Default.HuTiShiList(currentShouPai, MyListLanPaiMJs, PiaoTingIngType);
			// Unlike HuPaiTiShi, the panel goes to a fixed world position instead of following a
			// hand tile.
			DuoXuan["hupaitishi"].transform.position = new Vector3(-5.209736f, 5.936298f, -34f);

		Debug.Log("===========HuListTip.Count====="+"222"+"====" + HuListTip.Count+"==PiaoTingIngType=="+PiaoTingIngType);
			Vector3 pos = DuoXuan["right_hu"].transform.localPosition;
			// Same cumulative shift and title centering as HuPaiTiShi, which is why
			// RemoveHuPaiTiShi runs at the top of this branch.
			DuoXuan["right_hu"].transform.localPosition = new Vector3(pos.x + (HuListTip.Count - 1) * 7.5f, pos.y, pos.z);

			float labelPos = 0;
			if (HuListTip.Count % 2 == 0)
			{
				labelPos = -7.431234f + HuListTip.Count / 2 * 1.5f - 0.75f;
			}
			else
			{
				labelPos = -7.431234f + (HuListTip.Count - 1) / 2 * 1.5f;
			}
			DuoXuan["title_hu"].transform.localPosition = new Vector3(labelPos, 1.172481f, 0.4705009f);

			DuoXuan["hupaitishi"].SetActiveRecursively(true);

			DuoXuan["nopai"].active = false;
			for (int i = 0; i < HuListTip.Count; i++)
			{
				if (i == 0)
				{
					DuoXuan["tishipai"].renderer.material.SetTextureOffset("_MainTex", new Vector2((HuListTip[i].Num - 1) / 9f, (80 - HuListTip[i].Suite) / 16 / 5f));
					if (IsExistPai(HuListTip[i]))
					{
						//-----提示剩余牌数---
						DuoXuan["nopai"].active = true;
					}
				}
				else
				{
					Vector3 pos1 = DuoXuan["tishipai"].transform.localPosition;
					Vector3 scale = DuoXuan["tishipai"].transform.localScale;
					pos1.x = pos1.x + 1.5f * i;
					GameObject cardtip = (GameObject)Instantiate(DuoXuan["tishipai"]);
					cardtip.transform.parent = DuoXuan["hupaitishi"].transform;
					cardtip.transform.localPosition = pos1;
					cardtip.transform.localScale = scale;
					cardtip.name = "hupaiTip_" + i;
					HuPaiTipOjbect.Add(cardtip);
					cardtip.renderer.material.SetTextureOffset("_MainTex", new Vector2((HuListTip[i].Num - 1) / 9f, (80 - HuListTip[i].Suite) / 16 / 5f));
					if (IsExistPai(HuListTip[i]))
					{
						GameObject nopai = (GameObject)Instantiate(DuoXuan["nopai"]);
						nopai.transform.parent = DuoXuan["hupaitishi"].transform;
						Vector3 pos2 = DuoXuan["nopai"].transform.localPosition;
						Vector3 scale2 = DuoXuan["nopai"].transform.localScale;
						pos2.x = pos2.x + 1.5f * i;
						nopai.transform.localPosition = pos2;
						nopai.transform.localScale = scale2;
					Debug.Log("=胡牌提示==i="+i+"==胡牌提示="+nopai.name+"=="+"胡牌提示=="+nopai.transform.localScale);
						nopai.name = "nopai_" + i;
						HuPaiTipOjbect.Add(nopai);
					}
				}
			}
		}
		else
		{
			// The hint tiles already exist, so only nopai markers are checked again, since more
			// copies may have become visible since the panel was built.
			DuoXuan["hupaitishi"].SetActiveRecursively(true);
			DuoXuan["nopai"].active = false;
			for (int i = 0; i < HuListTip.Count; i++)
			{
				if (i == 0 && IsExistPai(HuListTip[i]) && !DuoXuan["nopai"].active)
				{
					DuoXuan["nopai"].active = true;
				}
				// A marker clone is made only when none named nopai_i is tracked yet, so repeated
				// calls do not stack duplicates.
				if (IsExistPai(HuListTip[i]) && HuPaiTipOjbect.Find(item => item.name == "nopai_" + i) == null)
				{
					//-----提示剩余牌数---
					GameObject nopai = (GameObject)Instantiate(DuoXuan["nopai"]);
					nopai.transform.parent = DuoXuan["hupaitishi"].transform;
					Vector3 pos2 = DuoXuan["nopai"].transform.localPosition;
					Vector3 scale2 = DuoXuan["nopai"].transform.localScale;
					pos2.x = pos2.x + 1.5f * i;
					nopai.transform.localPosition = pos2;
					nopai.transform.localScale = scale2;
					nopai.name = "nopai_" + i;
					HuPaiTipOjbect.Add(nopai);
				}
			}
		}
	}


	/// <summary>
	/// 初始化绑定胡牌提示
	/// </summary>
	public void TingPaiTipBind()
	{
		DuoXuan["hupaitishi"].SetActiveRecursively(false);
	}

	#endregion
	#region///---仲麦大胜利动画-----

	/// <summary>
	/// 移动摄像机到指定位置的协程
	/// </summary>
	/// <param name="targetpos"></param>
	/// <param name="rotate"></param>
	/// <returns></returns>
	private IEnumerator CameraMoveTo(Vector3 targetpos, Quaternion rotate, float WaitforSeconds)
	{
		// After the initial delay, this component's GameObject tweens to the target in 0.5
		// seconds, with motion blur enabled only during the move.
		yield return new WaitForSeconds(WaitforSeconds);
		BGMusicObject.audio.PlayOneShot(BGClip["jintoulajin"]);
		MainCam.GetComponent<MotionBlur>().enabled = true;
		iTween.RotateTo(this.gameObject, rotate.eulerAngles, 0.5f);
		iTween.MoveTo(this.gameObject, targetpos, 0.5f);
		yield return new WaitForSeconds(0.5f);
		MainCam.GetComponent<MotionBlur>().enabled = false;
		// A hongdian of 1 shortens the hold at the target from 3 seconds to 1.
		if (hongdian == 1)
		{
			yield return new WaitForSeconds(1f);
		}
		else
		{
			yield return new WaitForSeconds(3f);
		}
		BGMusicObject.audio.PlayOneShot(BGClip["jintoulikai"]);
		// CameraBack runs as its own coroutine; it reads hongdian and then clears it to 0.
		StartCoroutine(CameraBack());
	}
	/// <summary>
	/// 摄像机回归原位的协程
	/// </summary>
	/// <returns></returns>
	private IEnumerator CameraBack()
	{
		MainCam.GetComponent<MotionBlur>().enabled = true;
		// Rotation tweens for 0.6 seconds, but blur is turned off after 0.5, when the move
		// finishes.
		iTween.RotateTo(this.gameObject, CameraRotate["NormalRotate"].eulerAngles, 0.6f);
		iTween.MoveTo(this.gameObject, CameraPos["NormalPos"], 0.5f);
		yield return new WaitForSeconds(0.5f);
		MainCam.GetComponent<MotionBlur>().enabled = false;
		// End music plays only when hongdian is not 1. The reset below means hongdian must be set
		// again before each new camera move.
		if (hongdian != 1)
		{
			PlayEndMusic(WinDeskindex);
		}
		hongdian = 0;
	}

	#endregion
	#region///---初始化手牌

	/// <summary>
	/// 执行手牌动画
	/// </summary>
	/// <returns></returns>
	private IEnumerator ShowHands()
	{
		MainCam.GetComponent<MotionBlur>().enabled = false;
		yield return new WaitForSeconds(0.9f);
		// There are three start paths. Reconnect asks the server for state, normal play waits for
		// the ready button, and YiQuanSai sends ready at once and calls InitHand for all four
		// seats.
		if (GlobalClass.IsReconnect)
		{
			// Joins a room first if none is active, so the reconnect request goes to a room.
			if (SmartClient.GetActiveRoom() == null)
			{
				SmartClient.AutoJoin();			
			} 
			Common.Log("请求断线重连数据");
			SendData(301, 52);
			UnityEngine.Debug.Log("======请求断线重连=========000000000000=====");

		}
		else if (!GlobalClass.IsReconnect && !GlobalClass.IsYiQuanSai)
		{
			Button_LanPai["zhunbei_button"].active = true;
			// The callback enables the timer, sends ready, lights this seat and hides the button,
			// so readiness happens on click rather than here.
			Common.SetButtonEnable(Button_LanPai["zhunbei_button"], () =>
			{
				EnableTimer();

				SendReady();
				LightColor((int)GlobalClass.CurrentPlayer.DeskIndex, true);

				Button_LanPai["zhunbei_button"].active = false;

			}, true);
		}
		else if (GlobalClass.IsYiQuanSai && !GlobalClass.IsReconnect)
		{
			SendReady();
			LightColor((int)GlobalClass.CurrentPlayer.DeskIndex, true);
			Button_LanPai["zhunbei_button"].active = false;

			InitHand(GlobalClass.CurrentPlayer);
			InitHand(RightPlayer);
			InitHand(DmPlayer);
			InitHand(LeftPlayer);
		}

		SetGameSetting(false);
		//切换BGM
		BGMusicObject.audio.clip = BGClip["background" + (int)UnityEngine.Random.Range(1f, 4f)];
		BGMusicObject.audio.Play();
		// The timeout timer starts only on the normal path where the player must press ready.
		if (!GlobalClass.IsYiQuanSai && !GlobalClass.IsReconnect)
		{
			SetTimeOutTimer(true);
		}
	}

	/// <summary>
	/// 拉牌音效
	/// </summary>
	/// <returns></returns>
	private IEnumerator LanpaiSound()
	{
		// Waits 0.4 seconds before the claim sound plays.
		yield return new WaitForSeconds(0.4f);
		AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["chipenggang"]);
	}
	#endregion
	#region////---GameScene枚举方法----

	/// <summary>
	/// 出牌音效枚举
	/// </summary>
	/// <param name="mj">出的牌</param>
	/// <param name="index">出牌玩家的位置</param>
	private void ChuPaiSound(string mj, int index)
	{
		// The clip key joins the seat's Sex flag, the isNan flag, the tile string and a variant
		// from Rand.Next(0, 2) with underscores, e.g. 1_1_<mj>_0 for a Sex-true seat with a naner
		// voice.
		string manOrWoman = string.Empty;
		DeskDircetion chupaiPlayerDirection = getPlayerDirection(index);
		int sex = Rand.Next(0, 2);
		// Takes Sex from the seat that discarded; a direction outside the four cases leaves the
		// prefix empty.
		switch (chupaiPlayerDirection)
		{
			case DeskDircetion.当前:
				if (GlobalClass.CurrentPlayer.Sex)
				{
					manOrWoman = "1";
				}
				else
				{
					manOrWoman = "0";
				}
				break;
			case DeskDircetion.右边:
				if (RightPlayer.Sex)
				{
					manOrWoman = "1";
				}
				else
				{
					manOrWoman = "0";
				}
				break;
			case DeskDircetion.对面:
				if (DmPlayer.Sex)
				{
					manOrWoman = "1";
				}
				else
				{
					manOrWoman = "0";
				}
				break;
			case DeskDircetion.左边:
				if (LeftPlayer.Sex)
				{
					manOrWoman = "1";
				}
				else
				{
					manOrWoman = "0";
				}
				break;
		}
		int isNan = 0;
		// isNan is 1 only for the naner and nver voice types stored in YuYinShound at that seat
		// index.
		if (YuYinShound[index] == HuMenSoundEnum.naner || YuYinShound[index] == HuMenSoundEnum.nver)
		{
			isNan = 1;
		}
		manOrWoman = manOrWoman + "_" + isNan + "_" + mj + "_" + sex;
		HumanSoundObject.audio.PlayOneShot(HumanSoundClip[manOrWoman]);
	}

	/// <summary>
	/// 玩家动作音效枚举
	/// </summary>
	/// <param name="action">玩家动作</param>
	/// <param name="deskIndex">玩家的位置</param>
	private void PlayerActionSound(PlayerAction action, int deskIndex)
	{
		string manOrWoman = string.Empty;
		DeskDircetion playerDirection = getPlayerDirection(deskIndex);
		switch (playerDirection)
		{
			case DeskDircetion.当前:
				if (GlobalClass.CurrentPlayer.Sex)
				{
					manOrWoman = "1";
				}
				else
				{
					manOrWoman = "0";
				}
				break;
			case DeskDircetion.右边:
				if (RightPlayer.Sex)
				{
					manOrWoman = "1";
				}
				else
				{
					manOrWoman = "0";
				}
				break;
			case DeskDircetion.对面:
				if (DmPlayer.Sex)
				{
					manOrWoman = "1";
				}
				else
				{
					manOrWoman = "0";
				}
				break;
			case DeskDircetion.左边:
				if (LeftPlayer.Sex)
				{
					manOrWoman = "1";
				}
				else
				{
					manOrWoman = "0";
				}
				break;
		}
		int isNan = 0;
		if (YuYinShound[deskIndex] == HuMenSoundEnum.naner || YuYinShound[deskIndex] == HuMenSoundEnum.nver)
		{
			isNan = 1;
		}
		manOrWoman = manOrWoman + "_" + isNan + "_";
		// Maps each action to a key fragment; an action not listed leaves the fragment empty,
		// giving keys such as 0_0__1.
		switch (action)
		{
			case PlayerAction.吃:
				manOrWoman = manOrWoman + "chi";
				break;
			case PlayerAction.碰:
				manOrWoman = manOrWoman + "peng";
				break;
			case PlayerAction.杠:
				manOrWoman = manOrWoman + "gang";
				break;
			case PlayerAction.听牌:
				manOrWoman = manOrWoman + "ting";
				break;
			case PlayerAction.扣听暗杠:
				manOrWoman = manOrWoman + "ktag";
				break;
			case PlayerAction.扣听:
				manOrWoman = manOrWoman + "kting";
				break;
			case PlayerAction.胡:
				manOrWoman = manOrWoman + "hu";
				break;
			case PlayerAction.自摸:
				manOrWoman = manOrWoman + "zimo";
				break;
		}
		int num = 0;
		// Win and self-draw clips use Rand.Next(0, 3), the others Rand.Next(0, 2), so
		// HumanSoundClip needs one extra variant for those two.
		if (action == PlayerAction.胡 || action == PlayerAction.自摸)
		{
			num = Rand.Next(0, 3);
		}
		else
		{
			num = Rand.Next(0, 2);
		}
		manOrWoman = manOrWoman + "_" + num;
		HumanSoundObject.audio.PlayOneShot(HumanSoundClip[manOrWoman]);
	}

	/// <summary>
	/// 重连设置游戏状态
	/// </summary>
	/// <param name="gamestatus">状态值</param>
	/// <param name="waitTime">时间</param>
	/// <param name="lianNum">连数</param>
	private void SetGameState(int gamestatus, int waitTime, int lianNum)
	{
		// Rebuilds the visible table after a reconnect: it lights the last discarding seat, turns
		// the dice, orients the winds and, in YiQuanSai, shows the round.
		StartCoroutine(ChangeLightColor(OutCardIndex, getPlayerDirection(OutCardIndex), 1.5f));
		ChangeShaiZiEulerAngles(ShaiZiNum);

		DongNanXiBei(getPlayerDirection(EastDeskIndex));
		if (GlobalClass.IsYiQuanSai)
		{
			ShowFengJu(lianNum);
		}
		// The dealer's seat button gets the red version of its wind texture.
		switch (ZhuangjiaUser.DeskDirection)
		{
			case DeskDircetion.当前:
				Btn_Feng_0141.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn.ToString() + "_red"];
				break;
			case DeskDircetion.右边:
				Btn_Feng_0143.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn.ToString() + "_red"];
				break;
			case DeskDircetion.对面:
				Btn_Feng_0145.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn.ToString() + "_red"];
				break;
			case DeskDircetion.左边:
				Btn_Feng_0147.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn.ToString() + "_red"];
				break;
		}

		ShiWei.active = true;
		GeWei.active = true;
		// PaiQiangNum is advanced by one before the counter redraws.
		PaiQiangNum++;
		PaiQiangJiShuQi();
			// Checks whose most recent discard equals LastPlayerOutMj, testing right, opposite and
			// left in that order, and records that object's name. Keys are built from Count - 1,
			// so each discard dictionary must be numbered from 0 without gaps. If none match, the
			// local player's last discard is used.
			if(RightPlayerOutMJs.Count > 0 && LastPlayerOutMj.Equals(RightPlayerOutMJs["RightOutMJ_" + (RightPlayerOutMJs.Count - 1)].GetComponent<MjValueAttribute>().MjAttribute)){
				LastPlayerOutMjName=RightPlayerOutMJs["RightOutMJ_" + (RightPlayerOutMJs.Count - 1)].name;
			}
			else if (OppositePlayerOutMJs.Count > 0 && LastPlayerOutMj.Equals(OppositePlayerOutMJs["DmOutMJ_" + (OppositePlayerOutMJs.Count - 1)].GetComponent<MjValueAttribute>().MjAttribute))
			{
				LastPlayerOutMjName=OppositePlayerOutMJs["DmOutMJ_" + (OppositePlayerOutMJs.Count - 1)].name;
			}
			else if (LeftPlayerOutMJs.Count > 0 && LastPlayerOutMj.Equals(LeftPlayerOutMJs["LeftOutMJ_" + (LeftPlayerOutMJs.Count - 1)].GetComponent<MjValueAttribute>().MjAttribute))
			{
			LastPlayerOutMjName=LeftPlayerOutMJs["LeftOutMJ_" + (LeftPlayerOutMJs.Count - 1)].name;
			}else if (MyOutMJs.Count > 0)
			{
				LastPlayerOutMjName=MyOutMJs["MyOutMJ_" + (MyOutMJs.Count - 1)].name;
			}
	}
	#endregion
}
