/*
 * Drives one tile in the player's own hand through hover and clicks, relaying to the Main
 * component on the main camera. MjState works as a small state machine: a click on a Normal tile
 * raises it to Choose. A second click on a Choose tile discards it when it is this seat's turn and
 * CanOutCard is set; otherwise it lowers the tile. A discarded tile becomes Disappear and ignores
 * clicks. Hover plays a sound, highlights matching tiles through Main and, when IsHuPaiTiShi is
 * set, shows a winning hint; leaving the tile undoes both. Every raise or lower moves the tile by
 * 0.4 in y, so the two must stay paired.
 */
using System.Collections.Generic;

using UnityEngine;
using System.Collections;

public class MjAction : MonoBehaviour
{
    private Main m;     //主要脚本
    private Quaternion OutQuter;//出牌的位置


    public bool IsChiPai = false;     //判断是否是吃牌之后点击的麻将
    public int MjState;				//麻将状态0、正常，1、高亮显示，2、桌上麻将不可选能
    GameObject Cardsound;            //麻将声音

    public bool IsHuPaiTiShi = false;   //鼠标放在上面时表明可以胡



    // Use this for initialization
    void Awake()
    {
        IsHuPaiTiShi = false;
        OutQuter.eulerAngles = new Vector3(0, 0, 180);
        m = Camera.mainCamera.GetComponent<Main>();
        IsChiPai = false;
        MjState = (int)MJState.Normal;

        // Adds the AudioSource that gameObject.audio uses; the hover and click sounds depend on it
        // existing from Awake on.
        this.gameObject.AddComponent<AudioSource>();
        this.gameObject.audio.loop = false;
    }



    private void OnMouseEnter()
    {
        gameObject.audio.PlayOneShot(m.CardAudio["majiangxuanze"]);
        gameObject.audio.volume = ConstString.Effectvolume;
        

        //胡牌提示
        if (IsHuPaiTiShi)
        {
            // While a ting or piao-ting is pending, the hint receives the kind that PiaoTingKind
            // computes for this tile against the hand and the melded tiles; otherwise the plain
            // overload is used.
            if (m.CanPiaoTing || m.CanTing)
            {
                //获取选中的牌
                MaJiang value = gameObject.GetComponent<MjValueAttribute>().MjAttribute;
                int kind = HuPaiRule.Default.PiaoTingKind(m.MyListMajiang, m.MyListLanPaiMJs, value);
                m.HuPaiTiShi(this.gameObject, kind);
            }
            else
            {
                m.HuPaiTiShi(this.gameObject);
            }
        }

        m.FindAllTheSamePai(this.gameObject);
    }


    private void OnMouseExit()
    {
        m.ForeachRecoverColor();

        //胡牌提示
        if (IsHuPaiTiShi)
        {
            m.RemoveHuPaiTiShi();
        }

    }
    private void OnMouseDown()//当鼠标点击麻将时调用
    {
        switch (MjState)
        {
            case (int)MJState.Normal:
                {
                    //此函数设置麻将面板上当前麻将的位置
                    SetMJUp();

                    break;
                }
            case (int)MJState.Choose:
                {   //第三个判断说明当前不是出牌状态时不进入
                    // A discard needs both this seat to be the current discarding seat and
                    // CanOutCard; a second click at any other time only lowers the tile.
                    if (m.OutCardIndex == (int)GlobalClass.CurrentPlayer.DeskIndex && m.CanOutCard)
                    {
                        
                        //此处理听牌和飘听
                        if (m.CanTing|| m.CanPiaoTing)
                        { 
                            if(m.CanTing)
                            {

                                MaJiang majiang = gameObject.GetComponent<MjValueAttribute>().MjAttribute;
                                // The flag is cleared before sending, and ChuPai then runs with
                                // bkouting true, so MyOutMJAction is not also called for this
                                // tile.
                                m.CanTing = false;
                                m.SendTingPaiAction(true, majiang);
                            }
                            else
                            {
                                m.CanPiaoTing = false;
                                //发送听牌信息
                                //获取选中的牌
                                MaJiang majiang = gameObject.GetComponent<MjValueAttribute>().MjAttribute;
                                //发送出牌信息
                                int kind = HuPaiRule.Default.PiaoTingKind(m.MyListMajiang, m.MyListLanPaiMJs, majiang);
                                m.SendPiaoTingAction(majiang,kind);
                                
                            }    
                            this.ChuPai(false,true);
                            Debug.Log("===CanTing====CanPiaoTing=0000000000000==");
                        }
                        //游戏只有在自己的牌面，且能出牌的情况下才能出牌
                        else
                        {
                            this.ChuPai(false);
							
							//2文字：这是为了解决点坎牌刚出现就出牌的时差问题
							StartCoroutine(m.DelayDrop());
                            m.DestoryMoreAnGang();
                            Debug.Log("===CanTing====CanPiaoTing=111111111111111111==");
                        }
                       
                    }
                    else
                    {
                        SetMjDown();
                    }

                    break;
                }
            case (int)MJState.Disappear:
                { 
                    break;
                }
        }
    }

    /// <summary>
    /// 设置麻将为选中状态并抬起
    /// </summary>
    public void SetMJUp()
    {
        gameObject.audio.PlayOneShot(m.CardAudio["up"]);
        //仅支持两次点击出牌

        MjAction mjaction;


        // Lowers any other tile already in Choose by 0.4, so only one hand tile is raised at a
        // time.
        foreach (GameObject gobj in m.MyShouPai)
        {

            mjaction = gobj.GetComponent<MjAction>();

            if (mjaction == null)
            {
                continue;
            }

            if (mjaction.MjState == (int)MJState.Choose)
            {
                mjaction.MjState = (int)MJState.Normal;
                gobj.transform.position = new Vector3(gobj.transform.position.x, gobj.transform.position.y - 0.4f, gobj.transform.position.z);

            }

        }

        MjState = (int)MJState.Choose;
        this.transform.position = new Vector3(transform.position.x, transform.position.y + 0.4f, transform.position.z);
    }
    /// <summary>
    /// 将自己选中的麻将放回原位
    /// </summary>
    private void SetMjDown()
    {
        gameObject.audio.PlayOneShot(m.CardAudio["down"]);
        MjState = (int)MJState.Normal;
        this.transform.position = new Vector3(transform.position.x, transform.position.y - 0.4f, transform.position.z);
    }

    /// <summary>
    /// 设置听牌状态时麻将牌向上
    /// </summary>
    public void TingPaiSetUp()
    {

        // Raises the tile like SetMJUp but without lowering the others, and spawns an overlay
        // named after this tile, placed at the tile's x and 8.3 below the prefab's y.
        // ZheZheDestory removes it after 0.5 s unless ChuPai finds and destroys it first.
        MjState = (int)MJState.Choose;

        GameObject zhezhao = GameObject.Instantiate(m.ZheZhao) as GameObject;
        zhezhao.name = "zhezhao_" + gameObject.name;
        this.transform.position = new Vector3(transform.position.x, transform.position.y + 0.4f, transform.position.z);

        StartCoroutine(ZheZheDestory(0.5f));

        zhezhao.transform.position = new Vector3(transform.position.x, zhezhao.transform.position.y - 8.3f, zhezhao.transform.position.z);

    }

    /// <summary>
    /// 打出一张牌
    /// </summary>
    /// <param name="isTimeUp">是否时间已到</param>
    public void ChuPai(bool isTimeUp)
    {
        ChuPai(isTimeUp, false);
    }

    public void ChuPai(bool isTimeUp,bool bkouting)
    {
         m.EnableTimer();
        
        //出牌玩家进入下一牌局,设置所有牌按钮为FALSE
        m.SetAllButtonEnable(false);
        MjState = (int)MJState.Normal;
       
        // Finds the overlay by the name TingPaiSetUp gave it; if there is none, nothing happens.
        GameObject zhezhao = GameObject.Find("zhezhao_" + gameObject.transform.name);//查找是否有名为此名称的麻将，如果有则删除
        if (zhezhao != null)
        {
            Destroy(zhezhao);
        }

        MaJiang value = this.gameObject.GetComponent<MjValueAttribute>().MjAttribute;
        if (!bkouting)
        {
            m.MyOutMJAction(value, isTimeUp);
        }
        // Disappear is set right after the send, so further clicks on this tile fall into the
        // empty case.
        MjState = (int)MJState.Disappear;

        m.CanOutCard = false;



        m.MyWillOutMj = this.gameObject;
        // The counts 14, 11, 8, 5 and 2 all have the form 3k+2, so only then is the discard drawn
        // and recorded as JustOutMaJiang; with 13 tiles, for example, neither happens here.
        if (m.MyListMajiang.Count == 14 || m.MyListMajiang.Count == 11 || m.MyListMajiang.Count == 8 || m.MyListMajiang.Count == 5 || m.MyListMajiang.Count == 2)
        {
            m.DrawMyOutMj(value);
            m.JustOutMaJiang = value;
        }



    }

    private IEnumerator ZheZheDestory(float secondes)
    {
        yield return new WaitForSeconds(secondes);
        // Looked up by name again after the wait because ChuPai may already have destroyed it.
        GameObject zhezhao = GameObject.Find("zhezhao_" + gameObject.transform.name);
        if (zhezhao != null)
        {
            Destroy(zhezhao);
        }  

    }


}
