/*
 * A Main coroutine that lays out a claimed set of tiles in front of the seat given by
 * playDirection. The set has three tiles for type 0 and four otherwise. After a short wait it
 * places each tile along that seat's row and grows that seat's running row length. It lays the
 * slot chosen by pengIndex sideways, removes the tiles that came from the hand and creates each
 * new tile hidden. It then passes the tiles to HandLanPai, and flags and fades the discarded tile
 * named by LastPlayerOutMjName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Main : GameParent {

	/// <summary>
	/// 绘制碰牌或杠牌
	/// </summary>
	private IEnumerator DrawPengOrGangPaiMjs(int type, int deskDesk, DeskDircetion playDirection, MaJiang mj)
	{
		if(type==1)
		{
			IsShowZhuaPaiAtOnce=false;
		}
		yield return new WaitForSeconds(0.7614f);
		
		List<GameObject> lanPaiList=new List<GameObject>();
		// Type 0 places three tiles, and any other type places four.
		int count=type!=0?4:3;
		int pengIndex=0;
		// The seat distance from the last discarder picks the sideways slot. Offset 2 or -2 gives
		// the middle slot, 3 or -1 the third, and 1 or -3 the first. For example, discarder 3 and
		// desk 0 give offset 3, so pengIndex is 2. Offset 0 leaves it at 0.
		int offset=LastOutPlayerDeskIndex-deskDesk;
		if(System.Math.Abs(offset)==2)
		{
			pengIndex=1;
		}
		else if(offset==3||offset==-1)
		{
			pengIndex=2;
		}
		else if(offset==1||offset==-3)
		{
			pengIndex=0;
		}
		
		Vector3 pos;
		GameObject pai;
		switch(playDirection)
		{
		case DeskDircetion.左边:
			for(int i=0;i<count;i++)
			{
				MyRotation.eulerAngles=new Vector3(0f,90f,180f);
				pos=new Vector3(-26.13f,0.7614f,-17f);
				mj.PengEd=false;
				// The sideways tile adds 2.38 before it is placed and another 0.38 after. With
				// pengIndex 0 and an empty row it sits at z -14.62, and the next upright tile sits
				// at -12.24.
				if(i==pengIndex)
				{
					MyRotation.eulerAngles=new Vector3(0f,0f,180f);
					pos.x=-26.43f;
					LeftLanPaiLength+=2.38f;
					mj.PengEd=true;
				}
				else
				{
					LeftLanPaiLength+=2f;
				}
				// For type 1 the fourth tile lies beside the sideways tile. It copies that tile's
				// z, moves in to x -24.43 and takes back its 2, so the row does not grow.
				if(type==1&&i==3)
				{
					MyRotation.eulerAngles=new Vector3(0f,0f,180f);
					LeftLanPaiLength-=2f;
					pos.x=-24.43f;
					pos.z=lanPaiList[pengIndex].transform.position.z;
				}
				else
				{
					pos.z=pos.z+LeftLanPaiLength;
				}
				if(i==pengIndex)
				{
					LeftLanPaiLength+=0.38f;
				}
				pai=CreatePai(pos,MyRotation,LeftLanPaiParent.transform,"LeftLanPai","LeftLanPai_"+LeftLanPaiMJs.Count);
				pai.layer=15;
				pai.AddComponent<MjValueAttribute>().MjAttribute=mj;
				MJCreater.Draw(mj,pai,Texture_MaJiang);
				pai.AddComponent<MjValueAttribute>().MjAttribute=mj;
				LeftLanPaiMJs.Add(pai.name,pai);
				// Removes the last hand object for the first two tiles of type 0 or the first
				// three of type 1.
				if((i<2&&type==0)||(type==1&&i<3))
				{
					Destroy((Object)LeftShouPai[LeftShouPai.Count-1]);
					LeftShouPai.RemoveAt(LeftShouPai.Count-1);
				}
				PengOrGaneFlash(pos,type,i);
				// Each tile is created hidden before the list goes to HandLanPai.
				pai.active=false;
				lanPaiList.Add(pai);
			}
			break;
		case DeskDircetion.对面:
			for(int i=0;i<count;i++)
			{
				MyRotation.eulerAngles=new Vector3(0f,180f,180f);
				pos=new Vector3(-17f,0.7614f,26.13f);
				mj.PengEd=false;
				if(i==pengIndex)
				{
					mj.PengEd=true;
					MyRotation.eulerAngles=new Vector3(0f,90f,180f);
					pos.z=26.43f;
					DmLanPaiLength+=2.38f;
				}
				else
				{
					DmLanPaiLength+=2f;
				}
				if(type==1&&i==3)
				{
					MyRotation.eulerAngles=new Vector3(0f,90f,180f);
					DmLanPaiLength-=2f;
					pos.z=24.43f;
					pos.x=lanPaiList[pengIndex].transform.position.x;
				}
				else
				{
					pos.x=pos.x+DmLanPaiLength;
				}
				if(i==pengIndex)
				{
					DmLanPaiLength+=0.38f;
				}
				pai=CreatePai(pos,MyRotation,DmLanPaiParent.transform,"DmLanPai","DmLanPai_"+DmLanPaiMJs.Count);
				pai.layer=15;
				pai.AddComponent<MjValueAttribute>().MjAttribute=mj;
				DmLanPaiMJs.Add(pai.name,pai);
				MJCreater.Draw(mj,pai,Texture_MaJiang);
				pai.AddComponent<MjValueAttribute>().MjAttribute=mj;
				if((i<2&&type==0)||(type==1&&i<3))
				{
					Destroy((Object)DmShouPai[DmShouPai.Count-1]);
					DmShouPai.RemoveAt(DmShouPai.Count-1);
				}
				PengOrGaneFlash(pos,type,i);
				pai.active=false;
				lanPaiList.Add(pai);
			}
			break;
		case DeskDircetion.右边:
			for(int i=0;i<count;i++)
			{
				MyRotation.eulerAngles=new Vector3(0f,270f,180f);
				pos=new Vector3(26.13f,0.7614f,17f);
				mj.PengEd=false;
				if(i==pengIndex)
				{
					mj.PengEd=true;
					MyRotation.eulerAngles=new Vector3(0f,180f,180f);
					pos.x=26.43f;
					RightLanPaiLength+=2.38f;
				}
				else
				{
					RightLanPaiLength+=2f;
				}
				if(type==1&&i==3)
				{
					MyRotation.eulerAngles=new Vector3(0f,180f,180f);
					RightLanPaiLength-=2f;
					pos.x=24.43f;
					pos.z=lanPaiList[pengIndex].transform.position.z;
				}
				else
				{
					pos.z=pos.z-RightLanPaiLength;
				}
				if(i==pengIndex)
				{
					RightLanPaiLength+=0.38f;
				}
				pai=CreatePai(pos,MyRotation,RightLanPaiParent.transform,"RightLanPai","RightLanPai_"+RightLanPaiMJs.Count);
				pai.layer=15;
				pai.AddComponent<MjValueAttribute>().MjAttribute=mj;
				RightLanPaiMJs.Add(pai.name,pai);
				MJCreater.Draw(mj,pai,Texture_MaJiang);
				pai.AddComponent<MjValueAttribute>().MjAttribute=mj;
				if((i<2&&type==0)||(type==1&&i<3))
				{
					Destroy((Object)RightShouPai[RightShouPai.Count-1]);
					RightShouPai.RemoveAt(RightShouPai.Count-1);
				}
				PengOrGaneFlash(pos,type,i);
				pai.active=false;
				lanPaiList.Add(pai);
			}
			break;
		case DeskDircetion.当前:
			for(int i=0;i<count;i++)
			{
				MyRotation.eulerAngles=new Vector3(0f,0f,180f);
				pos=new Vector3(17f,0.7614f,-26.13f);
				mj.PengEd=false;
				if(i==pengIndex)
				{
					mj.PengEd=true;
					MyRotation.eulerAngles=new Vector3(0f,270f,180f);
					pos.z=-26.43f;
					MyLanPaiLength+=2.38f;
				}
				else
				{
					MyLanPaiLength+=2f;
				}
				if(type==1&&i==3)
				{
					MyRotation.eulerAngles=new Vector3(0f,270f,180f);
					MyLanPaiLength-=2f;
					pos.z=-24.43f;
					pos.x=lanPaiList[pengIndex].transform.position.x;
				}
				else
				{
					pos.x=pos.x-MyLanPaiLength;
				}
				if(i==pengIndex)
				{
					MyLanPaiLength+=0.38f;
				}
				pai=CreatePai(pos,MyRotation,MyLanPaiParent.transform,"MyLanPai","MyLanPai_"+MyLanPaiMJs.Count);
				pai.layer=15;
				pai.AddComponent<MjValueAttribute>().MjAttribute=mj;
				MJCreater.Draw(mj,pai,Texture_MaJiang);
				pai.AddComponent<MjValueAttribute>().MjAttribute=mj;
				MyLanPaiMJs.Add(pai.name,pai);
				// The own seat updates the hand list by value. It removes one tile equal to mj for
				// every placed tile except the last: two for type 0 and three for type 1.
				if(i<count-1)
				{
					MyListMajiang.Remove(MyListMajiang.Find(item=>item.ToInt()==mj.ToInt()));
				}
				if(type==0)
				{
					mj.Peng=true;
				}
				else if(type==1)
				{
					mj.MingGang=true;
				}
				// MyListLanPaiMJs gains one entry per placed tile, so it gets three or four
				// entries.
				MyListLanPaiMJs.Add(mj);
				PengOrGaneFlash(pos,type,i);
				pai.active=false;
				lanPaiList.Add(pai);
			}
			// After the hand is re-sorted, a type-0 claim starts the discard timer after 1.5
			// seconds unless OpenDoorPiaoTing returns true. The log line calls OpenDoorPiaoTing a
			// second time.
			ShouPaiPaiXu(false);
			if(type==0)
			{
				if(!OpenDoorPiaoTing())
				{
					StartCoroutine(DelayeChuPaiTimer(default(MaJiang),1.5f));
				}
				Common.Log("================================暗杠判断飘听>"+OpenDoorPiaoTing());
			}
			break;
		}
		
		if(type==1)
		{
			GangNum++;
		}
		StartCoroutine(HandLanPai(playDirection,lanPaiList,pengIndex,type));
		Common.Log("==> in DrawPengOrGangPaiMjs ,LastPlayerOutMjName:"+LastPlayerOutMjName);
		// Finds the discarded tile by name, flags its MjAttribute as LanPai and sets its material
		// alpha to 0.4.
		GameObject lastOutMj=GameObject.Find(LastPlayerOutMjName);
		lastOutMj.GetComponent<MjValueAttribute>().MjAttribute.LanPai=true;
		Color color=lastOutMj.renderer.material.color;
		lastOutMj.renderer.material.color=new Color(color.r,color.g,color.b,0.4f);
	}
}
