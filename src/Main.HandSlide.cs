/*
 * Plays the hand-and-tile animations for a four-seat mahjong table: dealing tiles in blocks of
 * four, then inserting a newly drawn tile into the right, opposite or left hand. QiPaiDiGui
 * restarts itself once per block and advances a per-seat counter. GuaPaiEvent and XiaPaiEvent read
 * that counter to pick which tiles to hang on the hand's mounts and then lay them in the row.
 * InsertMJ picks a random slot, stores target positions in shared fields, moves the tiles that
 * must shift under a per-seat move parent, and starts a hand clip. GuaMj, XieZai and MoveEnd then
 * use those stored targets, so InsertMJ must run first. MoveRightShouPai, MoveDmShouPai,
 * MoveLeftShouPai and MoveEndUpDate each take one easing step per call and start a redraw
 * coroutine when they finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

public partial class Main : GameParent
{
	#region 摸牌的效果
	/// <summary>
	/// Plays one push clip for seat type (0 self, 1 right, 2 opposite, 3 left), then moves the hand
	/// 7.6 units along that seat's row and starts itself again for the next block. It stops once
	/// the seat's counter passes 4. For passes it starts itself, the counter equals step while the
	/// clip plays, and GuaPaiEvent and XiaPaiEvent rely on that.
	/// </summary>
	IEnumerator QiPaiDiGui(GameObject hand, int step, float x, float y, float z, int type)
	{
		AnimationState anstate;
		// Only the pass with step 4 moves the hand back to (x, y, z) and plays the pushmjone clip.
		// Every other pass plays PushMJ from wherever the previous pass left the hand. The suffix
		// type + 1 runs from 1 to 4.
		if (step == 4)
		{
			hand.transform.position = new Vector3(x, y, z);
			hand.animation.Play("pushmjone0" + (type + 1));
			anstate = hand.animation["pushmjone0" + (type + 1)];
		}
		else
		{
			hand.animation.Play("PushMJ0" + (type + 1));
			anstate = hand.animation["PushMJ0" + (type + 1)];
		}
		// The clip runs at 2.2x speed. The fixed one-second wait below must cover it before the
		// hand is moved.
		anstate.speed = 2.2f;
		yield return new WaitForSeconds(1f);
		switch (type)
		{
			case 0:
				// The counter is raised only after the wait, so GuaPaiEvent and XiaPaiEvent, which
				// fire during the clip, still see the number of the block being pushed.
				QiPaiSelfNum++;
				step = QiPaiSelfNum;
				hand.transform.position = new Vector3(hand.transform.position.x + 7.6f, 12.81f, -49.95f);
				break;
			case 1:
				QiPaiRightNum++;
				step = QiPaiRightNum;
				// The right seat steps along +z and the left seat along -z. The self seat steps
				// along +x and the opposite seat along -x.
				hand.transform.position = new Vector3(49.95f, 12.81434f, hand.transform.position.z + 7.6f);
				break;
			case 2:
				QiPaiDmNum++;
				step = QiPaiDmNum;
				hand.transform.position = new Vector3(hand.transform.position.x - 7.6f, 12.81f, 49.95f);
				break;
			case 3:
				QiPaiLeftNum++;
				step = QiPaiLeftNum;
				hand.transform.position = new Vector3(-49.95f, 12.81f, hand.transform.position.z - 7.6f);
				break;
		}
		// Example: the counter goes from 3 to 4, so a fourth pass runs with the single-tile clip.
		// At 5 the chain ends.
		if (step <= 4)
		{
			StartCoroutine(QiPaiDiGui(hand, step, x, y, z, type));
		}
		else if (type == 0)
		{
			// Only the self seat sorts its hand, once after its last block.
			StartCoroutine(MyShouPaiPaiXu());
		}
	}

	/// <summary>
	/// Waits 0.2 seconds after the last deal pass, then calls ShouPaiPaiXu(false).
	/// </summary>
	IEnumerator MyShouPaiPaiXu()
	{
		yield return new WaitForSeconds(0.2f);
		ShouPaiPaiXu(false);
	}

	//type : 0 == self; 1 == right; 2 == dm; 3 == left
	public void GuaPaiEvent(int type)
	{
		// This flip of 180 degrees about z is used only for the lone thirteenth tile. The block
		// branch below leaves rotation untouched.
		MyRotation.eulerAngles = new Vector3(0, 0, 180);
		switch (type)
		{
			case 0://摸牌到自家
				// A counter of 4 means the single-tile pass, so tile index 12 goes to the
				// "pushcard" mount.
				if (QiPaiSelfNum == 4)
				{
					MyShouPai[12].active = true;
					MyShouPai[12].transform.parent = SelfHandParent["pushcard"].transform;
					MyShouPai[12].transform.localPosition = new Vector3(0, 0, 0);
					MyShouPai[12].transform.localRotation = MyRotation;
				}
				else
				{
					// Counter n selects tiles (n-1)*4 to (n-1)*4+3. For n = 2 that is tiles 4 to
					// 7, and i % 4 + 1 maps them to mounts pushcard01 to pushcard04.
					for (int i = (QiPaiSelfNum - 1) * 4; i < (QiPaiSelfNum - 1) * 4 + 4; i++)
					{
						MyShouPai[i].active = true;
						MyShouPai[i].transform.parent = SelfHandParent["pushcard0" + (i % 4 + 1)].transform;
						MyShouPai[i].transform.localPosition = new Vector3(0, 0, 0);
					}
				}
				break;
			case 1:
				if (QiPaiRightNum == 4)
				{
					RightShouPai[12].active = true;
					RightShouPai[12].transform.parent = RightHandParent["pushcard"].transform;
					RightShouPai[12].transform.localPosition = new Vector3(0, 0, 0);
					RightShouPai[12].transform.localRotation = MyRotation;
				}
				else
				{
					for (int i = (QiPaiRightNum - 1) * 4; i < (QiPaiRightNum - 1) * 4 + 4; i++)
					{
						RightShouPai[i].active = true;
						RightShouPai[i].transform.parent = RightHandParent["pushcard0" + (i % 4 + 1)].transform;
						RightShouPai[i].transform.localPosition = new Vector3(0, 0, 0);
					}
				}
				break;
			case 2:
				if (QiPaiDmNum == 4)
				{
					DmShouPai[12].active = true;
					DmShouPai[12].transform.parent = DmHandParent["pushcard"].transform;
					DmShouPai[12].transform.localPosition = new Vector3(0, 0, 0);
					DmShouPai[12].transform.localRotation = MyRotation;
				}
				else
				{
					for (int i = (QiPaiDmNum - 1) * 4; i < (QiPaiDmNum - 1) * 4 + 4; i++)
					{
						DmShouPai[i].active = true;
						DmShouPai[i].transform.parent = DmHandParent["pushcard0" + (i % 4 + 1)].transform;
						DmShouPai[i].transform.localPosition = new Vector3(0, 0, 0);
					}
				}
				break;
			case 3:
				if (QiPaiLeftNum == 4)
				{
					LeftShouPai[12].active = true;
					LeftShouPai[12].transform.parent = LeftHandParent["pushcard"].transform;
					LeftShouPai[12].transform.localPosition = new Vector3(0, 0, 0);
					LeftShouPai[12].transform.localRotation = MyRotation;
				}
				else
				{
					for (int i = (QiPaiLeftNum - 1) * 4; i < (QiPaiLeftNum - 1) * 4 + 4; i++)
					{
						LeftShouPai[i].active = true;
						LeftShouPai[i].transform.parent = LeftHandParent["pushcard0" + (i % 4 + 1)].transform;
						LeftShouPai[i].transform.localPosition = new Vector3(0, 0, 0);
					}
				}
				break;
		}
	}

	//type : 0 == self; 1 == right; 2 == dm; 3 == left
	public void XiaPaiEvent(int type)
	{
		// Moves the tiles that GuaPaiEvent hung on the hand into the seat's row. Each tile index i
		// gets a fixed slot 2 units apart.
		switch (type)
		{
			case 0:
				if (QiPaiSelfNum == 4)
				{
					MyShouPai[12].transform.parent = MySPParent.transform;
				}
				else
				{
					for (int i = (QiPaiSelfNum - 1) * 4; i < (QiPaiSelfNum - 1) * 4 + 4; i++)
					{
						MyShouPai[i].transform.parent = MySPParent.transform;
						// Example: tile 5 lands at x = -12 + 10 = -2.
						MyShouPai[i].transform.position = new Vector3(-12 + i * 2f, 1.35f, -25);
					}
				}
				break;
			case 1:
				// MyRotation is a shared field and is overwritten here for each side seat. It is
				// reset at the start of GuaPaiEvent.
				MyRotation.eulerAngles = new Vector3(270, 90, 0);
				if (QiPaiRightNum == 4)
				{
					RightShouPai[12].transform.parent = RightSPParent.transform;
					// z = 12 is the row formula -12 + i * 2 with i = 12, so the lone tile ends up
					// in the thirteenth slot.
					RightShouPai[12].transform.position = new Vector3(25, 1.35f, 12);
					RightShouPai[12].transform.rotation = MyRotation;
				}
				else
				{
					for (int i = (QiPaiRightNum - 1) * 4; i < (QiPaiRightNum - 1) * 4 + 4; i++)
					{
						RightShouPai[i].transform.parent = RightSPParent.transform;
						RightShouPai[i].transform.position = new Vector3(25, 1.35f, -12 + i * 2f);
						RightShouPai[i].transform.rotation = MyRotation;
					}
				}
				break;
			case 2:
				MyRotation.eulerAngles = new Vector3(270, 0, 0);
				if (QiPaiDmNum == 4)
				{
					DmShouPai[12].transform.parent = DmSPParent.transform;
					DmShouPai[12].transform.position = new Vector3(-12, 1.35f, 25);
					DmShouPai[12].transform.rotation = MyRotation;
				}
				else
				{
					for (int i = (QiPaiDmNum - 1) * 4; i < (QiPaiDmNum - 1) * 4 + 4; i++)
					{
						DmShouPai[i].transform.parent = DmSPParent.transform;
						// The opposite row runs toward -x. Tile 0 sits at x = 12 and tile 12 sits
						// at x = -12.
						DmShouPai[i].transform.position = new Vector3(12 - i * 2f, 1.35f, 25);
						DmShouPai[i].transform.rotation = MyRotation;
					}
				}
				break;
			case 3:
				MyRotation.eulerAngles = new Vector3(270, 270, 0);
				if (QiPaiLeftNum == 4)
				{
					LeftShouPai[12].transform.parent = LeftSPParent.transform;
					LeftShouPai[12].transform.position = new Vector3(-25, 1.35f, -12);
					LeftShouPai[12].transform.rotation = MyRotation;
				}
				else
				{
					for (int i = (QiPaiLeftNum - 1) * 4; i < (QiPaiLeftNum - 1) * 4 + 4; i++)
					{
						LeftShouPai[i].transform.parent = LeftSPParent.transform;
						LeftShouPai[i].transform.position = new Vector3(-25, 1.35f, 12 - i * 2f);
						LeftShouPai[i].transform.rotation = MyRotation;
					}
				}
				break;
		}
	}
	#endregion
	#region 插牌的效果
	//插牌
	IEnumerator InsertMJ(Vector3 outPos, List<GameObject> ShouPai, DeskDircetion direction, string outMjName)
	{
		// Delays the start by one second. The coroutine then sets up targets and starts one hand
		// clip; it does not move anything frame by frame itself.
		yield return new WaitForSeconds(1f);
		Random r = new Random();
		// The upper bound is exclusive, so a hand of 13 gives slots 0 to 12.
		int insertIndex = r.Next(0, ShouPai.Count);


		AnimationState animationSpeed = null;
		AnimationState animationSpeed2 = null;

		switch (direction)
		{
			case DeskDircetion.右边:
				// The insert slot uses the same row formula as XiaPaiEvent. The hand target is
				// that slot's z, 50 units out at hand height.
				RightInsertPos = new Vector3(25f, 1.35f, -12f + insertIndex * 2f);
				RightHandEndPos = new Vector3(50f, 12.14f, -12f + insertIndex * 2f);
				// The last tile in the seat's list is taken as the tile being inserted. The seat
				// list needs at least two tiles for the gap check below.
				RightJustMj = RightShouPai[RightShouPai.Count - 1];
				float max = RightJustMj.transform.position.z;
				float second_max = RightShouPai[RightShouPai.Count - 2].transform.position.z;
				// Row tiles sit 2 units apart. A gap under 2.5 means the last tile already sits in
				// line, so the tidy clip is used instead of an insert clip, and every tile from
				// OutRand onward shifts one slot toward index 0.
				if (max - second_max < 2.5f)
				{
					RightHand.transform.position = new Vector3(51.5f, 12.14f, -12f + (RightShouPai.Count - 1) * 2);
					foreach (var ob in ShouPai)
					{
						var index = ShouPai.IndexOf(ob);
						if (index >= OutRand)
						{
							ob.transform.parent = RightMoveParent.transform;
							RightMoveListSP.Add(ob);
						}
					}
					// The move parent's target is 2 units toward slot 0 along the row.
					// MoveRightShouPai eases it there later.
					RightParentEndPos = new Vector3(RightMoveParent.transform.position.x, RightMoveParent.transform.position.y, RightMoveParent.transform.position.z - 2f);

					RightHand.animation.Play("right_tidycard03");
					animationSpeed2 = RightHand.animation["right_tidycard03"];
				}
				else
				{
					// The insert clips start 6.4 units back from the separated last tile.
					RightHand.transform.position = new Vector3(50f, 12.14f, RightJustMj.transform.position.z - 6.4f);
					// When the random slot equals OutRand, no row tiles shift; only the hand
					// target is nudged to fit the insertcard02 clip.
					if (insertIndex == OutRand)
					{
						if (RightPlayer.Sex)
						{
							RightHand.animation.Play("right_insertcard02");
							animationSpeed = RightHand.animation["right_insertcard02"];
						}
						else
						{
							RightHand.animation.Play("girl_right_insertcard02");
							animationSpeed = RightHand.animation["girl_right_insertcard02"];
						}
						RightHandEndPos.z -= 2.34f;
						RightHandEndPos.y += 1.13f;
						RightHandEndPos.x -= 0.3f;
					}
					else if (OutRand > insertIndex)
					{
						foreach (var ob in ShouPai)
						{
							var index = ShouPai.IndexOf(ob);
							// Tiles in [insertIndex, OutRand) shift one slot up (+2 z), which
							// frees insertIndex. Example: insertIndex 2 and OutRand 5 move tiles
							// 2, 3 and 4.
							if (index < OutRand && index >= insertIndex)
							{
								ob.transform.parent = RightMoveParent.transform;
								RightMoveListSP.Add(ob);
							}
						}
						RightHandEndPos.z -= 5.1f;
						RightParentEndPos = new Vector3(RightMoveParent.transform.position.x, RightMoveParent.transform.position.y, RightMoveParent.transform.position.z + 2f);
						if (RightPlayer.Sex)
						{
							RightHand.animation.Play("right_insertcard01");
							animationSpeed2 = RightHand.animation["right_insertcard01"];
						}
						else
						{
							RightHand.animation.Play("girl_right_insertcard01");
							animationSpeed2 = RightHand.animation["girl_right_insertcard01"];
						}

					}
					else if (OutRand < insertIndex)
					{
						foreach (var ob in ShouPai)
						{
							var index = ShouPai.IndexOf(ob);
							// Tiles in [OutRand, insertIndex) shift one slot down (-2 z). Example:
							// OutRand 3 and insertIndex 7 move tiles 3 to 6.
							if (index >= OutRand && index < insertIndex)
							{
								ob.transform.parent = RightMoveParent.transform;
								RightMoveListSP.Add(ob);
							}
						}
						RightHandEndPos.z -= 8.75f;
						RightHandEndPos.x += 0.4f;
						RightHandEndPos.y += 0.61f;
						RightParentEndPos = new Vector3(RightMoveParent.transform.position.x, RightMoveParent.transform.position.y, RightMoveParent.transform.position.z - 2f);
						if (RightPlayer.Sex)
						{
							RightHand.animation.Play("right_insertcard03");
							animationSpeed = RightHand.animation["right_insertcard03"];
						}
						else
						{
							RightHand.animation.Play("girl_right_insertcard03");
							animationSpeed = RightHand.animation["girl_right_insertcard03"];
						}
					}
				}
				break;
			case DeskDircetion.对面:
				DmInsertPos = new Vector3(12f - insertIndex * 2f, 1.35f, 25f);
				DmHandEndPos = new Vector3(12f - insertIndex * 2f, 12.14f, 50f);
				DmJustMj = DmShouPai[DmShouPai.Count - 1];
				// max and second_max are declared in the right-seat section. C# scopes a switch
				// section's locals to the whole switch block, so these lines only assign them.
				max = DmJustMj.transform.position.x;
				second_max = DmShouPai[DmShouPai.Count - 2].transform.position.x;
				// The opposite row runs toward -x, so the earlier tile has the larger x and the
				// difference is reversed.
				if (second_max - max < 2.5f)
				{
					DmHand.transform.position = new Vector3(12f - (DmShouPai.Count - 1) * 2f, 12.14f, 51.5f);
					foreach (var ob in ShouPai)
					{
						var index = ShouPai.IndexOf(ob);
						if (index >= OutRand)
						{
							ob.transform.parent = DmMoveParent.transform;
							DmMoveListSP.Add(ob);
						}
					}
					// Here +2 x is one slot toward index 0.
					DmParentEndPos = new Vector3(DmMoveParent.transform.position.x + 2f, DmMoveParent.transform.position.y, DmMoveParent.transform.position.z);
					DmHand.animation.Play("dm_tidycard03");
					animationSpeed2 = DmHand.animation["dm_tidycard03"];
				}
				else if (OutRand == insertIndex)
				{
					DmHand.transform.position = new Vector3(DmJustMj.transform.position.x + 5.1f, 12.14f, 50f);
					if (DmPlayer.Sex)
					{
						DmHand.animation.Play("dm_insertcard02");
						animationSpeed = DmHand.animation["dm_insertcard02"];
					}
					else
					{
						DmHand.animation.Play("girl_dm_insertcard02");
						animationSpeed = DmHand.animation["girl_dm_insertcard02"];
					}
					DmHandEndPos.x += 2.34f;
					DmHandEndPos.y += 1.13f;
					DmHandEndPos.z -= 0.3f;
				}
				else if (insertIndex > OutRand)
				{
					DmHand.transform.position = new Vector3(DmJustMj.transform.position.x + 7.8f, 12.14f, 50f);
					foreach (var ob in ShouPai)
					{
						var index = ShouPai.IndexOf(ob);
						if (index >= OutRand && index < insertIndex)
						{
							ob.transform.parent = DmMoveParent.transform;
							DmMoveListSP.Add(ob);
						}
					}
					DmHandEndPos.x += 8.55f;
					DmParentEndPos = new Vector3(DmMoveParent.transform.position.x + 2f, DmMoveParent.transform.position.y, DmMoveParent.transform.position.z);
					if (DmPlayer.Sex)
					{
						DmHand.animation.Play("dm_insertcard03");
						animationSpeed = DmHand.animation["dm_insertcard03"];
					}
					else
					{
						DmHand.animation.Play("girl_dm_insertcard03");
						animationSpeed = DmHand.animation["girl_dm_insertcard03"];
					}
				}
				else if (insertIndex < OutRand)
				{
					DmHand.transform.position = new Vector3(DmJustMj.transform.position.x + 5.1f, 12.14f, 50f);
					foreach (var ob in ShouPai)
					{
						var index = ShouPai.IndexOf(ob);
						if (index >= insertIndex && index < OutRand)
						{
							ob.transform.parent = DmMoveParent.transform;
							DmMoveListSP.Add(ob);
						}
					}
					DmHandEndPos.x += 5.7f;
					DmParentEndPos = new Vector3(DmMoveParent.transform.position.x - 2f, DmMoveParent.transform.position.y, DmMoveParent.transform.position.z);
					if (DmPlayer.Sex)
					{
						DmHand.animation.Play("dm_insertcard01");
						animationSpeed2 = DmHand.animation["dm_insertcard01"];
					}
					else
					{
						DmHand.animation.Play("girl_dm_insertcard01");
						animationSpeed2 = DmHand.animation["girl_dm_insertcard01"];
					}
				}
				break;
			case DeskDircetion.左边:
				LeftInsertPos = new Vector3(-25, 1.35f, 12 - insertIndex * 2f);
				LeftHandEndPos = new Vector3(-50f, 12.14f, 12 - insertIndex * 2f);
				LeftJustMj = LeftShouPai[LeftShouPai.Count - 1];
				max = LeftJustMj.transform.position.z;
				second_max = LeftShouPai[LeftShouPai.Count - 2].transform.position.z;
				// The left row runs toward -z, so the gap is measured as second_max - max and one
				// slot toward index 0 is +2 z.
				if (second_max - max < 2.5f)
				{
					LeftHand.transform.position = new Vector3(-51.5f, 12.14f, 12f - (LeftShouPai.Count - 1) * 2);
					foreach (var ob in ShouPai)
					{
						var index = ShouPai.IndexOf(ob);
						if (index >= OutRand)
						{
							ob.transform.parent = LeftMoveParent.transform;
							LeftMoveListSP.Add(ob);
						}
					}
					LeftParentEndPos = new Vector3(LeftMoveParent.transform.position.x, LeftMoveParent.transform.position.y, LeftMoveParent.transform.position.z + 2f);

					LeftHand.animation.Play("left_tidycard03");
					animationSpeed2 = LeftHand.animation["left_tidycard03"];
				}
				else
				{
					LeftHand.transform.position = new Vector3(-50f, 12.14f, LeftJustMj.transform.position.z + 6.4f);
					if (insertIndex == OutRand)
					{
						if (LeftPlayer.Sex)
						{
							LeftHand.animation.Play("left_insertcard02");
							animationSpeed = LeftHand.animation["left_insertcard02"];
						}
						else
						{
							LeftHand.animation.Play("girl_left_insertcard02");
							animationSpeed = LeftHand.animation["girl_left_insertcard02"];
						}
						LeftHandEndPos.z += 2.34f;
						LeftHandEndPos.y += 1.13f;
						LeftHandEndPos.x += 0.3f;
					}
					else if (insertIndex < OutRand)
					{
						foreach (var ob in ShouPai)
						{
							var index = ShouPai.IndexOf(ob);
							if (index < OutRand && index >= insertIndex)
							{
								ob.transform.parent = LeftMoveParent.transform;
								LeftMoveListSP.Add(ob);
							}
						}
						LeftHandEndPos.z += 5.1f;
						LeftParentEndPos = new Vector3(LeftMoveParent.transform.position.x, LeftMoveParent.transform.position.y, LeftMoveParent.transform.position.z - 2f);
						if (LeftPlayer.Sex)
						{
							LeftHand.animation.Play("left_insertcard01");
							animationSpeed2 = LeftHand.animation["left_insertcard01"];
						}
						else
						{
							LeftHand.animation.Play("girl_left_insertcard01");
							animationSpeed2 = LeftHand.animation["girl_left_insertcard01"];
						}
					}
					else if (OutRand < insertIndex)
					{
						foreach (var ob in ShouPai)
						{
							var index = ShouPai.IndexOf(ob);
							if (index >= OutRand && index < insertIndex)
							{
								ob.transform.parent = LeftMoveParent.transform;
								LeftMoveListSP.Add(ob);
							}
						}
						LeftHandEndPos.z += 8.75f;
						LeftParentEndPos = new Vector3(LeftMoveParent.transform.position.x, LeftMoveParent.transform.position.y, LeftMoveParent.transform.position.z + 2f);
						if (LeftPlayer.Sex)
						{
							LeftHand.animation.Play("left_insertcard03");
							animationSpeed = LeftHand.animation["left_insertcard03"];
						}
						else
						{
							LeftHand.animation.Play("girl_left_insertcard03");
							animationSpeed = LeftHand.animation["girl_left_insertcard03"];
						}
					}
				}
				break;
		};
		// Clip 02 and clip 03 set animationSpeed and play at 1.2x. Clip 01 and the tidy clip set
		// animationSpeed2 and play at 2.5x.
		if (animationSpeed != null)
		{
			animationSpeed.speed = 1.2f;
		}
		if (animationSpeed2 != null)
		{
			animationSpeed2.speed = 2.5f;
		}
	}

	//type :1-3 == right; 4-6 == dm; 7-9 == left
	public void GuaMj(int type)
	{
		switch (type)
		{
			case 1:
				RightJustMj.transform.parent = RightHandParent["insertcard01"].transform;
				RightJustMj.transform.localPosition = new Vector3(0, 0, 0);
				break;
			case 2:
				RightJustMj.transform.parent = RightHandParent["insertcard02"].transform;
				RightJustMj.transform.localPosition = new Vector3(0, 0, 0);
				break;
			case 3:
				RightJustMj.transform.parent = RightHandParent["insertcard03"].transform;
				RightJustMj.transform.localPosition = new Vector3(0, 0, 0);
				break;
			case 4:
				DmJustMj.transform.parent = DmHandParent["insertcard01"].transform;
				DmJustMj.transform.localPosition = new Vector3(0, 0, 0);
				break;
			case 5:
				DmJustMj.transform.parent = DmHandParent["insertcard02"].transform;
				DmJustMj.transform.localPosition = new Vector3(0, 0, 0);
				break;
			case 6:
				DmJustMj.transform.parent = DmHandParent["insertcard03"].transform;
				DmJustMj.transform.localPosition = new Vector3(0, 0, 0);
				break;
			case 7:
				LeftJustMj.transform.parent = LeftHandParent["insertcard01"].transform;
				LeftJustMj.transform.localPosition = new Vector3(0, 0, 0);
				break;
			case 8:
				LeftJustMj.transform.parent = LeftHandParent["insertcard02"].transform;
				LeftJustMj.transform.localPosition = new Vector3(0, 0, 0);
				break;
			case 9:
				LeftJustMj.transform.parent = LeftHandParent["insertcard03"].transform;
				LeftJustMj.transform.localPosition = new Vector3(0, 0, 0);
				break;
		}
	}

	//type:1 == right; 2 == dm; 3 == left
	public void XieZai(int type)
	{
		switch (type)
		{
			case 1:
				RightJustMj.transform.parent = RightSPParent.transform;
				RightJustMj.transform.position = RightInsertPos;
				// (-90, 90, 0) gives the same facing as (270, 90, 0) in XiaPaiEvent.
				RightRotation.eulerAngles = new Vector3(-90, 90, 0);
				RightJustMj.transform.rotation = RightRotation;
				break;
			case 2:
				DmJustMj.transform.parent = DmSPParent.transform;
				DmJustMj.transform.position = DmInsertPos;
				DmRotation.eulerAngles = new Vector3(270, 0, 0);
				DmJustMj.transform.rotation = DmRotation;
				break;
			case 3:
				LeftJustMj.transform.parent = LeftSPParent.transform;
				LeftJustMj.transform.position = LeftInsertPos;
				LeftRotation.eulerAngles = new Vector3(-90, 270, 0);
				LeftJustMj.transform.rotation = LeftRotation;
				break;
		}
	}

	/// <summary>
	/// Takes one easing step of the right move parent toward RightParentEndPos. It ends at once if
	/// no tiles were moved under it.
	/// </summary>
	void MoveRightShouPai()
	{
		if (RightMoveListSP.Count <= 0)
		{
			IsMoveRightShouPai = false;
			return;
		}
		// Lerp with t = deltaTime * 8 closes about 13% of the gap per call at 60 fps. Unity clamps
		// t at 1, so a very slow frame snaps the parent to the target.
		RightMoveParent.transform.position = Vector3.Lerp(RightMoveParent.transform.position, RightParentEndPos, Time.deltaTime * 8f);
		// A squared distance of 0.001 is about 0.03 units, close enough to end.
		if ((RightMoveParent.transform.position - RightParentEndPos).sqrMagnitude < 0.001f)
		{
			IsMoveRightShouPai = false;
			// The tiles return to the row parent before the list is cleared, so later moves start
			// from an empty list.
			RightMoveListSP.ForEach(item => item.transform.parent = RightSPParent.transform);
			RightMoveListSP.Clear();
			// The row is redrawn 0.5 seconds after the shift ends.
			StartCoroutine(DrawRightShouPai(0.5f));
		}
	}
	void MoveDmShouPai()
	{
		if (DmMoveListSP.Count <= 0)
		{
			IsMoveDmShouPai = false;
			return;
		}
		DmMoveParent.transform.position = Vector3.Lerp(DmMoveParent.transform.position, DmParentEndPos, Time.deltaTime * 8f);
		if ((DmMoveParent.transform.position - DmParentEndPos).sqrMagnitude < 0.001f)
		{
			IsMoveDmShouPai = false;
			DmMoveListSP.ForEach(item => item.transform.parent = DmSPParent.transform);
			DmMoveListSP.Clear();
			StartCoroutine(DrawDmShouPai(0.5f));
		}
	}
	void MoveLeftShouPai()
	{
		if (LeftMoveListSP.Count <= 0)
		{
			IsMoveLeftShouPai = false;
			return;
		}
		LeftMoveParent.transform.position = Vector3.Lerp(LeftMoveParent.transform.position, LeftParentEndPos, Time.deltaTime * 8f);
		if ((LeftMoveParent.transform.position - LeftParentEndPos).sqrMagnitude < 0.001f)
		{
			IsMoveLeftShouPai = false;
			LeftMoveListSP.ForEach(item => item.transform.parent = LeftSPParent.transform);
			LeftMoveListSP.Clear();
			StartCoroutine(DrawLeftShouPai(0.5f));
		}
	}

	//type :1 == right; 2 == dm; 3 == left
	public void MoveEnd(int type)
	{
		switch (type)
		{
			case 1:
				MoveRightHand = true;
				break;

			case 2:
				MoveDmHand = true;
				break;

			case 3:
				MoveLeftHand = true;
				break;
		}
	}
	void MoveEndUpDate()
	{
		// Because this is an else-if chain, only one hand moves per call, in priority order right,
		// opposite, left. Any other hand waits until the one before it stops.
		if (MoveRightHand)
		{
			RightHand.transform.position = Vector3.Lerp(RightHand.transform.position, RightHandEndPos, Time.deltaTime * 10f);
			// A squared distance of 0.01 is about 0.1 units, which is looser than the tile shift
			// threshold.
			if ((RightHand.transform.position - RightHandEndPos).sqrMagnitude < 0.01f)
			{
				MoveRightHand = false;
				// The redraw starts here only when no shifted tiles are left in the list. If tiles
				// were shifted, the matching MoveShouPai method starts its own 0.5-second redraw
				// when it empties the list.
				if (RightMoveListSP.Count <= 0)
				{
					StartCoroutine(DrawRightShouPai(0.7f));
				}
			}
		}
		else if (MoveDmHand)
		{
			DmHand.transform.position = Vector3.Lerp(DmHand.transform.position, DmHandEndPos, Time.deltaTime * 10f);
			if ((DmHand.transform.position - DmHandEndPos).sqrMagnitude < 0.01f)
			{
				MoveDmHand = false;
				if (DmMoveListSP.Count <= 0)
				{
					StartCoroutine(DrawDmShouPai(0.7f));
				}
			}
		}
		else if (MoveLeftHand)
		{
			LeftHand.transform.position = Vector3.Lerp(LeftHand.transform.position, LeftHandEndPos, Time.deltaTime * 10f);
			if ((LeftHand.transform.position - LeftHandEndPos).sqrMagnitude < 0.01f)
			{
				MoveLeftHand = false;
				if (LeftMoveListSP.Count <= 0)
				{
					StartCoroutine(DrawLeftShouPai(0.7f));
				}
			}
		}
	}
	#endregion
}
