/*
 * Handles clicks and hover on one choice object. MoreLanPaiType selects between the ChiPai,
 * AnGang, KouTingAnGang and MingGang actions, and MjAttributeList holds that choice's tiles. A
 * click first calls DestoryMoreAnGang, then sends the tiles to the matching Main action,
 * re-enables the timer and finally calls SetAllButtonEnable. Hovering tints the matching hand
 * tiles with LanPaiColor and enlarges the object by 10%; leaving resets both, copying the normal
 * color from LeftShouPai[0]. MingGang choices are only enlarged, with no tint.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class MoreSelectAction : MonoBehaviour {
    private Main MainHand;
    public int MoreLanPaiType;   //0 吃牌  1暗杠多选粗牌  2括听暗杠多选粗牌  3明杠多选碰牌
    Vector3 scale;

    private static Action<GameObject> qq;
	// Use this for initialization
	void Start () {

        MainHand = Camera.mainCamera.GetComponent<Main>();
        // Captured once so hover can scale from the original size; OnMouseOver runs every frame
        // while the pointer stays over the object, and scaling this stored value instead of the
        // current scale keeps the 1.1 factor from compounding.
        scale = new Vector3(this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {

        List<MaJiang> mjs = transform.GetComponent<MjValueAttribute>().MjAttributeList;
        MainHand.DestoryMoreAnGang();
        // ChiPai reads the first two tiles, MingGang only the first, and both kong types pass the
        // whole list; any other type matches no case but still reaches SetAllButtonEnable.
        switch (MoreLanPaiType)
        {
            case (int)LanPaiType.ChiPai:
                {
                    MainHand.ChiPaiAction(mjs[0], mjs[1]);
                    MainHand.EnableTimer();
                    break;
                }
            case (int)LanPaiType.AnGang:
                {
                    Debug.Log("an gang duo xuan");
                    MainHand.AnGangPaiAction(mjs);
                    MainHand.EnableTimer();
                    // Only the AnGang choice clears CanOutCard here.
                    MainHand.CanOutCard = false;
                    break;
                }
            case (int)LanPaiType.KouTingAnGang:
                {
                    MainHand.KouTingAnGangPaiAction(mjs);
                    MainHand.EnableTimer();
                    break;
                }
            case (int)LanPaiType.MingGang:
                {
                    MainHand.MingGangPaiActionTwo(mjs[0]);
                    MainHand.EnableTimer();
                    break;
                }
        
        }
        MainHand.SetAllButtonEnable();
    
    }

    void OnMouseOver()
    { 
        //1 得到选中的牌及对应的值
        List<MaJiang> mjs = this.transform.GetComponent<MjValueAttribute>().MjAttributeList;
        if (MoreLanPaiType == (int)LanPaiType.ChiPai)
        {//吃牌
            // Find returns the first hand tile equal to each value, so if both values are equal
            // the same object is tinted twice and only one tile lights up.
            MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mjs[0])).renderer.material.color = ConstString.LanPaiColor;
            MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mjs[1])).renderer.material.color = ConstString.LanPaiColor;
        }
        else if (MoreLanPaiType == (int)LanPaiType.AnGang || MoreLanPaiType == (int)LanPaiType.KouTingAnGang)
        { //暗杠
            // When the first three entries match, every hand tile of that value is tinted.
            // Otherwise four distinct tiles are picked by excluding names already chosen, which
            // assumes unique tile names and that each value is present, since Find yields null
            // when nothing matches. For example, [A,A,B,B] gives two different A objects and then
            // two different B objects.
            if (mjs[0].Equals(mjs[1]) && mjs[0].Equals(mjs[2]))//同种牌
            {
                MainHand.MyShouPai.FindAll(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mjs[0])).ForEach
           (item =>
           {
               item.renderer.material.color = ConstString.LanPaiColor;
           }
           );
            }
            else
            {
                GameObject mj1 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mjs[0]));
                GameObject mj2 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mjs[1]) && item.name != mj1.name);
                GameObject mj3 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mjs[2]) && item.name != mj1.name && item.name != mj2.name);
                GameObject mj4 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mjs[3]) && item.name != mj1.name && item.name != mj2.name && item.name != mj3.name);

                mj1.renderer.material.color = ConstString.LanPaiColor;
                mj2.renderer.material.color = ConstString.LanPaiColor;
                mj3.renderer.material.color = ConstString.LanPaiColor;
                mj4.renderer.material.color = ConstString.LanPaiColor;
            }

            
        }
        //游戏界面显示牌放大
        this.transform.localScale = new Vector3(scale.x * 1.1f, scale.y * 1.1f, scale.z * 1.1f);
    }

    void OnMouseExit()
    {

        List<MaJiang> mjs = this.transform.GetComponent<MjValueAttribute>().MjAttributeList;
        if (MoreLanPaiType == (int)LanPaiType.ChiPai)
        {//吃牌
            // The normal color is copied from LeftShouPai[0], so that list must not be empty; the
            // same matching rules as in OnMouseOver decide which tiles are reset.
            MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mjs[0])).renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color;
            MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mjs[1])).renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color;
        }
        else if (MoreLanPaiType == (int)LanPaiType.AnGang || MoreLanPaiType == (int)LanPaiType.KouTingAnGang)
        { //暗杠
            if (mjs[0].Equals(mjs[1]) && mjs[0].Equals(mjs[2]))//同种牌
            {
                MainHand.MyShouPai.FindAll(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mjs[0])).ForEach
           (item =>
           {
               item.renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color;
           }
           );
            }
            else
            {
                GameObject mj1 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mjs[0]));
                GameObject mj2 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mjs[1]) && item.name != mj1.name);
                GameObject mj3 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mjs[2]) && item.name != mj1.name && item.name != mj2.name);
                GameObject mj4 = MainHand.MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mjs[3]) && item.name != mj1.name && item.name != mj2.name && item.name != mj3.name);

                mj1.renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color;
                mj2.renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color;
                mj3.renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color;
                mj4.renderer.material.color = MainHand.LeftShouPai[0].renderer.material.color;
            }
        }
        // Restores the size captured in Start.
        this.transform.localScale = new Vector3(scale.x, scale.y,scale.z);
    }
}
