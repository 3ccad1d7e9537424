/*
 * Runs the hall shop screen with Unity's immediate-mode GUI. It builds a filtered list of shop
 * props that matches the chosen hand, draws either that list or the player's own items, and runs a
 * modal pay window that sends buy, gift and cancel requests. The current tab is shared through
 * GlobalClass.ShopSelect and the chosen hand through GlobalClass.Boyhand and Girlhand. GoToShop
 * sets these, builds the hand models and fills tempEspList before ShowShop draws them on each GUI
 * pass. Wearing, releasing and trying on props maps each prop type to one of three things on the
 * hand model: a tattoo texture, a fingernail texture, or a prefab placed under a scene object
 * named after the prop. BuySuccessUpdateUserinfo turns the server's numeric result code into tips
 * and follow-up requests.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using System;

public class HallShop
{
    /// <summary>
    /// Main request channel. Every send in this class uses Form when it is non-null and otherwise
    /// falls back to SmartForm, so at least one of the two must be set.
    /// </summary>
    CommonParent Form;
    /// <summary>
    /// When true, ShowShop draws the modal pay window over the list. The close button, the cancel
    /// button and the success callback set it back to false.
    /// </summary>
    private bool ShowPaywindow;
    /// <summary>
    /// Prop that the pay window shows and DeleteMyItemProps acts on. The release button and
    /// SendWearMsg overwrite it with the id of the prop being released.
    /// </summary>
    int PropId;
    private Texture PropPayTexture;

    /// <summary>
    /// Buy, Send and MSR work as a three-way radio group in the pay window. Each toggle handler
    /// sets its own flag and clears the other two, and the confirm button branches on them in the
    /// order Buy, Send, MSR.
    /// </summary>
    private bool Send;

    private bool MSR;//赠送陌生人
    /// <summary>
    /// Tracks which hand the sex toggle marks as selected. The toggle handlers,
    /// GetMatchPropsAndHand, GoToShop and the constructor keep it in step with GlobalClass.Boyhand
    /// and Girlhand.
    /// </summary>
    SexSelect Sex;

    /// <summary>
    /// Flipped by the drop-down button next to the friend name. The friend picker window is drawn
    /// only while this and Send are both true.
    /// </summary>
    private bool ShowSelectFriends;
    SmartFox SmartForm;

    /// <summary>
    /// Set once a buy or gift request goes out, and that request is skipped while the flag is set.
    /// It is public and nothing in this class clears it, so a further request from the pay window
    /// needs it reset from outside.
    /// </summary>
    public bool IsShopClick;

    enum SexSelect
    {
        boy,
        girl
    }
    /// <summary>
    ///商城道具类型
    /// </summary>
    public enum Shop
    {
        xingxiang, xiaohaoping, majiangzhuanyong, wodewuping
    }
    /// <summary>
    /// Sub-tab filter for the my-items view, starting on majiangzhuangyong. GetMatchPropsAndHand
    /// and ShowMyPropsList both filter owned items by category on it.
    /// </summary>
    ShopMythings Shopmythings = ShopMythings.majiangzhuangyong;

    enum ShopMythings
    {
        xingxiang, xiaohaoping, majiangzhuangyong
    }
    /// <summary>
    /// Sub-filter for the majiangzhuanyong tab. The value all takes the whole MjzyList, and each
    /// other value maps to one or more prop types in GetMatchPropsAndHand.
    /// </summary>
    ShopMJZY Shopmjzy = ShopMJZY.all;
    enum ShopMJZY
    {
        wensheng,//0
        jiezhi,//1
        shouzhijia,
        wan,
        all
    }
    /// <summary>
    /// Flat index of the selected cell in the two-column grid, or -1 when nothing is selected. Row
    /// is index / 2 and column is index % 2, so index 5 means row 2, column 1.
    /// </summary>
    int SelectGridNum = -1;
    private bool Buy = true;


    /// <summary>
    /// List drawn by ShowScrollEprops. Each GetMatchPropsAndHand call clears and refills it, with
    /// items of the hand's sex first and shared items after them.
    /// </summary>
    public List<MessageStruct.EShopPropList> tempEspList = new List<MessageStruct.EShopPropList>();
    public Vector2 EShopScrolPosition = Vector2.zero;
    Vector2 SelectFriendScrollPostion = new Vector2(0, 0);

    /// <summary>
    /// Nick picked in the friend list. The gift branch looks it up again in MyFriendList to get the
    /// friend's id and sex.
    /// </summary>
    string SelectFriendName = string.Empty;
    string MSRName = string.Empty;

    /// <summary>
    /// Position and size of the pay window. GUI.Window returns the rect each frame and it is stored
    /// back here, so a dragged window keeps its new place.
    /// </summary>
    Rect PayWindowRect = new Rect(300, 180, 421, 397);

    /// <summary>
    /// Raw text of the quantity field, capped at three characters. It is reset to "1" when the
    /// window is closed or cancelled and after a buy click.
    /// </summary>
    string BuyNum = "1";

    /// <summary>
    /// Only the width of this rect is reused. The friend window's position is recomputed from
    /// PayWindowRect every frame and its height is fixed at 100.
    /// </summary>
    Rect SelectFriendsRect = new Rect(100, 100, 126, 50);

    /// <summary>
    /// Stores both channels and sets Sex from the player's own sex. On the majiangzhuanyong and
    /// wodewuping tabs it also points the hand flags at the player's sex and builds the hand
    /// models, because those tabs show props on a hand.
    /// </summary>
    public HallShop(CommonParent form,SmartFox smartClient)
    {
        Form = form;
        SmartForm = smartClient;

        Sex = GlobalClass.CurrentPlayer.Sex ? SexSelect.boy : SexSelect.girl;
        //去商城的时候要判断：
        //(商城中的男女选项为你自己的性别  无论是在商城还是我的物品)
        if (GlobalClass.ShopSelect == Shop.majiangzhuanyong || GlobalClass.ShopSelect == Shop.wodewuping)
        {
            GlobalClass.Boyhand = GlobalClass.CurrentPlayer.Sex;
            GlobalClass.Girlhand = !GlobalClass.CurrentPlayer.Sex;
            LoadHand();
        }



    }
    //显示商城界面
    public void ShowShop()
    {

        string ShenQiBi = GlobalClass.CurrentPlayer.ShenqiBi.ToString();

        // The my-items tab builds its rows from the player's own lists on every pass. Every other
        // tab draws tempEspList, which must already have been filled by GetMatchPropsAndHand.
        if (GlobalClass.ShopSelect == Shop.wodewuping)
            ShowMyPropsList();
        else
            ShowScrollEprops(tempEspList);



        if (ShowPaywindow)
        {

            // Darkens the screen behind the modal pay window.
            Common.ScrrenMask();
            // Picks the window skin by currency: isMoneyProp 1 gets the jinbi skin. PropId must
            // match an entry in EShopPropList for this lookup to find the prop.
            if (GlobalClass.EShopPropList.Find(item => item.propID == PropId).isMoneyProp == 1)
                PayWindowRect = GUI.Window(0, PayWindowRect, PayWindow, string.Empty, "store_pay_jinbi");
            else
                PayWindowRect = GUI.Window(0, PayWindowRect, PayWindow, string.Empty, "store_pay");
            // The friend picker is a second window, id 3, placed 50 pixels right of and 217 below
            // the pay window's corner. A pay window at (300,180) puts it at (350,397). It is
            // brought to the front so clicks reach it.
            if (ShowSelectFriends && Send)
            {
                GUI.BringWindowToBack(0);
                SelectFriendsRect = GUI.Window(3, new Rect(PayWindowRect.x + 50, PayWindowRect.y + 217, SelectFriendsRect.width, 100), ShowFriends, string.Empty, "PayFriends");
                GUI.BringWindowToFront(3);
            }
        }

    }

    /// <summary>
    /// Applies the same sex filter as GetMatchPropsAndHand, as a separate method. Sex code 1 is
    /// kept for a boy hand and 0 for a girl hand, then code 3 is added as shared items. The result
    /// lists matching-sex items before shared ones and drops every other code. If neither hand flag
    /// is set, only code 3 items remain.
    /// </summary>
    List<MessageStruct.EShopPropList> GetMatchSexEsp(List<MessageStruct.EShopPropList> EspList)
    {
        List<MessageStruct.EShopPropList> tempEspl = new List<MessageStruct.EShopPropList>();
        if (GlobalClass.Boyhand)
        {

            tempEspl.AddRange(EspList.FindAll(item => item.sex == 1));//匹配一样性别
        }
        else if (GlobalClass.Girlhand)
        {
            tempEspl.AddRange(EspList.FindAll(item => item.sex == 0));

        }
        tempEspl.AddRange(EspList.FindAll(item => item.sex == 3));//匹配通用

        return tempEspl;
    }


    /// <summary>
    /// Try-on dispatch by prop type. 纹身 and 手指甲 props become textures on the hand. Any other type
    /// first clears props of the same type from the hand, then toggles the prop's prefab through
    /// LoadGeneralProp.
    /// </summary>
    void LoadHandPropsTry(MessageStruct.EShopPropList prop)
    {
        switch ((ShopDefine.MaJiangZhuanYongType)prop.propType)
        {

            case ShopDefine.MaJiangZhuanYongType.纹身:
                LoadWenSheng(((ShopDefine.PropID)prop.propID).ToString());
                break;
            case ShopDefine.MaJiangZhuanYongType.手指甲:
                LoadFigernail(((ShopDefine.PropID)prop.propID).ToString());
                break;
            default:
                UninstallTheSameProp(prop);
                LoadGeneralProp(prop.propID);
                break;
        }

    }


    /// <summary>
    /// Clears the scene object named after each MjzyList prop that shares prop's type, so the new
    /// prop does not stack on another of its type. On a boy hand it skips entries with sex 0, and
    /// on a girl hand entries with sex 1.
    /// </summary>
    void UninstallTheSameProp(MessageStruct.EShopPropList prop)
    {
        List<MessageStruct.EShopPropList> tempEsp = new List<MessageStruct.EShopPropList>();
        tempEsp.AddRange(GlobalClass.MjzyList.FindAll(item => item.propType == prop.propType));
        foreach (var esp in tempEsp)
        {
            if (GlobalClass.Boyhand && esp.sex != 0)
            {
                // The enum name of the prop id is also the name of the anchor object on the hand.
                // GameObject.Find only finds active objects, so the lookup depends on that anchor
                // being active.
                string tempStr = ((ShopDefine.PropID)esp.propID).ToString().Trim();
                GameObject Tempgo = GameObject.Find(tempStr);
                UninstallProps(Tempgo);
            }
            else if (GlobalClass.Girlhand && esp.sex != 1)
            {
                string tempStr = ((ShopDefine.PropID)esp.propID).ToString().Trim();
                GameObject Tempgo = GameObject.Find(tempStr);
                UninstallProps(Tempgo);
            }

        }
    }

    /// <summary>
    /// Toggles a prefab prop. If the anchor named after the prop already has children, they are
    /// removed and nothing is loaded. Otherwise the prefab of the same name is loaded from
    /// Resources and parented to the anchor.
    /// </summary>
    void LoadGeneralProp(int PropID)
    {
        string tempStr = string.Empty;

        tempStr = ((ShopDefine.PropID)PropID).ToString().Trim();
        GameObject Tempgo = GameObject.Find(tempStr);
        // HasLoadProps counts the anchor itself, so more than one transform means a prop is
        // attached.
        if (Tempgo != null && HasLoadProps(Tempgo))
        {
            UninstallProps(Tempgo);
            return;
        }
        // The prefab path reuses the enum name, so the Resources asset and the scene anchor must
        // share that name.
        GameObject Prop = (GameObject)GameObject.Instantiate(Resources.Load("Common/Prefab/Prefab/" + tempStr));
        Prop.transform.parent = Tempgo.transform;

        // Zero local position and rotation with unit scale snap the prefab onto the anchor's own
        // frame.
        Prop.transform.localPosition = Vector3.zero;
        Quaternion rotation = new Quaternion();
        rotation.eulerAngles = Vector3.zero;
        Prop.transform.localRotation = rotation;
        Prop.transform.localScale = new Vector3(1, 1, 1);
        
    }
    /// <summary>
    /// Same placement as LoadGeneralProp but without the attached check, so it adds another
    /// instance even when one is present. AddMyItemProps calls it only after
    /// UninstallAllMaJiangProps has cleared the hand.
    /// </summary>
    void LoadGeneralProps(int PropID)
    {
        string tempStr = string.Empty;

        tempStr = ((ShopDefine.PropID)PropID).ToString().Trim();
        GameObject Tempgo = GameObject.Find(tempStr);
        GameObject Prop = (GameObject)GameObject.Instantiate(Resources.Load("Common/Prefab/Prefab/" + tempStr));
        Prop.transform.parent = Tempgo.transform;

        Prop.transform.localPosition = Vector3.zero;
        Quaternion rotation = new Quaternion();
        rotation.eulerAngles = Vector3.zero;
        Prop.transform.localRotation = rotation;
        Prop.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Applies the tattoo texture through Common.LoadWenSheng on the object named mid. The bool
    /// passed tells it whether the boy hand is the active one.
    /// </summary>
    void LoadWenSheng( string propname)
    {
        if (GlobalClass.Boyhand)
        {
            Common.LoadWenSheng(propname, GameObject.Find("mid"), true);
        }
        else
        {
            Common.LoadWenSheng(propname, GameObject.Find("mid"), false);
        }

    }
    /// <summary>
    /// Fingernail textures apply only to the girl hand; when Boyhand is set the call does nothing.
    /// </summary>
    void LoadFigernail( string propname)
    {
        if (GlobalClass.Boyhand)
        {
            return;
        }
        Common.LoadFigernail(propname);
    }

    /// <summary>
    /// Rebuilds the hand from the equipped items, on the majiangzhuanyong and wodewuping tabs only.
    /// It strips every hand prop first, then re-applies each MyUsingItemList entry whose isEquip is
    /// non-zero, choosing texture or prefab by the prop's type.
    /// </summary>
    void AddMyItemProps()
    {
        if (GlobalClass.ShopSelect == Shop.wodewuping || GlobalClass.ShopSelect == Shop.majiangzhuanyong)
        {
            UninstallAllMaJiangProps();
            foreach (var esp in GlobalClass.MyUsingItemList)
            {
                if (esp.isEquip == 0)
                {
                    continue;
                }
                // The type is read from MjzyList, so each equipped id must be present there for
                // the lookup to find it.
                int types = (GlobalClass.MjzyList.Find(item => item.propID == esp.propID)).propType;
                switch ((ShopDefine.MaJiangZhuanYongType)types)
                {
                    case ShopDefine.MaJiangZhuanYongType.纹身:
                        LoadWenSheng( ((ShopDefine.PropID)esp.propID).ToString());
                        break;
                    case ShopDefine.MaJiangZhuanYongType.手指甲:
                        LoadFigernail(((ShopDefine.PropID)esp.propID).ToString());
                        break;
                    default:
                        LoadGeneralProps(esp.propID);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Puts one MjzyList prop on the hand by its type. Prefab types go through LoadGeneralProp's
    /// toggle, so calling this for a prefab that is already attached removes it instead.
    /// </summary>
    public void LoadMyProps(int propId)
    {
        MessageStruct.EShopPropList esp = GlobalClass.MjzyList.Find(item => item.propID == propId);

        switch ((ShopDefine.MaJiangZhuanYongType)esp.propType)
        {
            case ShopDefine.MaJiangZhuanYongType.纹身:
                LoadWenSheng(((ShopDefine.PropID)esp.propID).ToString());
                break;
            case ShopDefine.MaJiangZhuanYongType.手指甲:
                LoadFigernail(((ShopDefine.PropID)esp.propID).ToString());
                break;
            default:
                LoadGeneralProp(esp.propID);
                break;
        }
    }

    /// <summary>
    /// Acts on PropId, the prop most recently released. For prefab types LoadGeneralProp's toggle
    /// removes the attached copy. The 纹身 and 手指甲 branches call the same texture loaders as
    /// LoadMyProps.
    /// </summary>
    public void DeleteMyItemProps()
    {
        MessageStruct.EShopPropList esp = GlobalClass.MjzyList.Find(item => item.propID == PropId);

        switch ((ShopDefine.MaJiangZhuanYongType)esp.propType)
        {
            case ShopDefine.MaJiangZhuanYongType.纹身:
                LoadWenSheng(((ShopDefine.PropID)esp.propID).ToString());
                break;
            case ShopDefine.MaJiangZhuanYongType.手指甲:
                LoadFigernail(((ShopDefine.PropID)esp.propID).ToString());
                break;
            default:
                LoadGeneralProp(esp.propID);
                break;
        }
    }

    /// <summary>
    /// Strips the hand back to bare. It destroys every object tagged handprops and clears the
    /// _DecalTex tattoo slot on mid. On the girl hand it also resets the fingernails to the default
    /// fingernail texture.
    /// </summary>
    public void UninstallAllMaJiangProps()
    {
        // FindGameObjectsWithTag returns only active objects, so props under a deactivated hand
        // are not found here.
        GameObject[] MaJiangProps = GameObject.FindGameObjectsWithTag("handprops");

        foreach (GameObject go in MaJiangProps)
        {
            if (go != null)
            {
                Common.Log("watcheName111：" + go.name);
                // Destroy takes effect at the end of the frame, so the objects still exist for the
                // rest of this call.
                UnityEngine.Object.Destroy(go);
                
            }

        }
        if (GlobalClass.Boyhand)
        {
            var bonejobj = GameObject.Find("mid");
            // Reading material on a renderer gives that renderer its own material instance, so
            // clearing the slot affects only this hand.
            var WenShengtexture = bonejobj.GetComponent<SkinnedMeshRenderer>().material.GetTexture("_DecalTex");
            if (WenShengtexture != null)
            {
                bonejobj.GetComponent<SkinnedMeshRenderer>().material.SetTexture("_DecalTex", null);
            }
        }
        else
        {
            GameObject[] fingernails = GameObject.FindGameObjectsWithTag("fingernail");
            // Indexing [0] requires at least one tagged fingernail. The first nail's texture name
            // decides, for all nails, whether they are reset to the default.
            var tmpTexture = fingernails[0].GetComponent<MeshRenderer>().materials[0].GetTexture("_MainTex");
            foreach (var go in fingernails)
            {
                if (!tmpTexture.name.Equals("fingernail"))
                {
                    go.GetComponent<MeshRenderer>().materials[0].SetTexture("_MainTex", Resources.Load("Common/images/Props/fingernail") as Texture);
                }
            }
            var bonejobj2 = GameObject.Find("mid");
            var WenShengtexture2 = bonejobj2.GetComponent<SkinnedMeshRenderer>().materials[0].GetTexture("_DecalTex");
            if (WenShengtexture2 != null)
            {
                bonejobj2.GetComponent<SkinnedMeshRenderer>().materials[0].SetTexture("_DecalTex", null);
            }
        }



    }
    /// <summary>
    /// 卸载道具
    /// </summary>
    void UninstallProps(GameObject tempObject)
    {
        // A null anchor, such as one from a Find that matched nothing, is ignored.
        if (tempObject == null)
        {
            return;
        }
        try
        {
            // GetComponentsInChildren includes the anchor itself and, by default, only active
            // children. Every transform whose name differs from the anchor's is destroyed, so a
            // child that shares the anchor's name is kept.
            Transform[] tr = tempObject.GetComponentsInChildren<Transform>();
            foreach (Transform obj in tr)
            {
                if (obj.gameObject.name != tempObject.name)
                {
                    UnityEngine.Object.Destroy(obj.gameObject);
                }
            }
        }
        catch (Exception ex)
        {
            // The exception is logged and swallowed, so the caller carries on with the rest of its
            // pass.
            Common.Log("卸载道具Error" + ex.Message);
        }

    }
    /// <summary>
    /// Returns true when the object has at least one active descendant. The array includes the
    /// object itself, so a length of 1 means nothing is attached. A null object gives false.
    /// </summary>
    bool HasLoadProps(GameObject Object)
    {
        if (Object == null)
        {
            return false;
        }
        Transform[] tr = Object.GetComponentsInChildren<Transform>();
        int length = tr.Length;
        if (length == 1)
        {
            return false;
        }

        return true;


    }
    /// <summary>
    /// Rebuilds tempEspList for the current tab. It gathers candidates for the tab and its
    /// sub-filter, then on every tab except xiaohaoping and wodewuping keeps only items of the
    /// hand's sex code (1 boy, 0 girl) followed by code 3. On wodewuping it also switches the
    /// visible hand back to the player's own sex.
    /// </summary>
    public void GetMatchPropsAndHand()
    {
        tempEspList.Clear();
        List<MessageStruct.EShopPropList> tempESL = new List<MessageStruct.EShopPropList>();

        if (GlobalClass.ShopSelect == Shop.xingxiang)
        {
            tempESL.AddRange(GlobalClass.XingxiangList);

        }
        else if (GlobalClass.ShopSelect == Shop.xiaohaoping)
        {

            tempESL.AddRange(GlobalClass.XiaohaoList);

        }
        else if (GlobalClass.ShopSelect == Shop.majiangzhuanyong)
        {
            if (Shopmjzy == ShopMJZY.wensheng)
            {
                tempESL.AddRange(GlobalClass.MjzyList.FindAll(item => item.propType == (int)ShopDefine.MaJiangZhuanYongType.纹身));
            }
            else if (Shopmjzy == ShopMJZY.jiezhi)
            {
                // The jiezhi filter merges five prop types into one list, in the order they are
                // added.
                tempESL.AddRange(GlobalClass.MjzyList.FindAll(item => item.propType == (int)ShopDefine.MaJiangZhuanYongType.戒指));
                tempESL.AddRange(GlobalClass.MjzyList.FindAll(item => item.propType == (int)ShopDefine.MaJiangZhuanYongType.竖直拍));
                tempESL.AddRange(GlobalClass.MjzyList.FindAll(item => item.propType == (int)ShopDefine.MaJiangZhuanYongType.枸杞树));
                tempESL.AddRange(GlobalClass.MjzyList.FindAll(item => item.propType == (int)ShopDefine.MaJiangZhuanYongType.劣质茶壶));
                tempESL.AddRange(GlobalClass.MjzyList.FindAll(item => item.propType == (int)ShopDefine.MaJiangZhuanYongType.纸杯));
            }
            else if (Shopmjzy == ShopMJZY.shouzhijia)
            {
                tempESL.AddRange(GlobalClass.MjzyList.FindAll(item => item.propType == (int)ShopDefine.MaJiangZhuanYongType.手指甲));
            }
            else if (Shopmjzy == ShopMJZY.wan)
            {
                tempESL.AddRange(GlobalClass.MjzyList.FindAll(item => item.propType == (int)ShopDefine.MaJiangZhuanYongType.茶壶));
            }
            else if (Shopmjzy == ShopMJZY.all)
            {
                tempESL.AddRange(GlobalClass.MjzyList);
            }

        }
        else if (GlobalClass.ShopSelect == Shop.wodewuping)
        {

            // Owned items combine the catalog entry for each in-use id with the unused MyItemList.
            // An id that has several catalog entries adds every one of them.
            List<MessageStruct.EShopPropList> MyItems = new List<MessageStruct.EShopPropList>();
            foreach (var item in GlobalClass.MyUsingItemList)
            {
                MyItems.AddRange(GlobalClass.EShopPropList.FindAll(itemm => itemm.propID == item.propID));
            }
            MyItems.AddRange(GlobalClass.MyItemList);
            if (Shopmythings == ShopMythings.xingxiang)
            {
                tempESL.AddRange(MyItems.FindAll(item => item.categoryID == (int)ShopDefine.CategoryID.形象));
            }
            else if (Shopmythings == ShopMythings.xiaohaoping)
            {

                tempESL.AddRange(MyItems.FindAll(item => item.categoryID == (int)ShopDefine.CategoryID.消耗品));
            }
            else if (Shopmythings == ShopMythings.majiangzhuangyong)
            {

                tempESL.AddRange(MyItems.FindAll(item => item.categoryID == (int)ShopDefine.CategoryID.麻将装备));
            }

            // On this tab the hand follows the player's own sex, overriding whatever the sex
            // toggle had selected.
            if (GlobalClass.CurrentPlayer.Sex)
            {

                GlobalClass.HandObject_boy.SetActiveRecursively(true);
                GlobalClass.HandObject_girl.SetActiveRecursively(false);
                GlobalClass.HandObject_boy.animation.Play("choose_man");
                GlobalClass.Boyhand = true;
                GlobalClass.Girlhand = false;
                Sex = SexSelect.boy;
            }
            else
            {
                GlobalClass.HandObject_boy.SetActiveRecursively(false);
                GlobalClass.HandObject_girl.SetActiveRecursively(true);
                GlobalClass.HandObject_girl.animation.Play("choose_girl");
                GlobalClass.Boyhand = false;
                GlobalClass.Girlhand = true;
                Sex = SexSelect.girl;
            }
        }
        // These two tabs skip the sex filter and keep every candidate in gathered order.
        if (GlobalClass.ShopSelect == Shop.wodewuping || GlobalClass.ShopSelect == Shop.xiaohaoping)
        {

            tempEspList.AddRange(tempESL);
        }
        else
        {
            if (GlobalClass.Boyhand)
            {

                tempEspList.AddRange(tempESL.FindAll(item => item.sex == 1));//最先处理一样性别
            }
            else if (GlobalClass.Girlhand)
            {
                tempEspList.AddRange(tempESL.FindAll(item => item.sex == 0));

            }
            tempEspList.AddRange(tempESL.FindAll(item => item.sex == 3));//最后处理通用
        }


    }

    /// <summary>
    /// 显示可以选择的性别
    /// </summary>
    void ShowHandsToggle()
    {
        // Each option is a small radio dot plus a wider invisible button over its label, so
        // clicking either one selects it. The dot's style, Selected or NotSelect, shows which hand
        // is current.
        GUI.Label(new Rect(30, 132, 279, 37), string.Empty, "sex_tex");
        // The two blocks differ only in which dot uses the Selected style. Every handler shows one
        // hand model and hides the other, starts the shown hand's clip if it is idle, sets the
        // flags and Sex, and rebuilds the list.
        if (Sex == SexSelect.boy)
        {
            if (GUI.Button(new Rect(70, 144, 13, 13), string.Empty, "Selected") || GUI.Button(new Rect(83, 144, 51, 13), string.Empty))
            {
                GlobalClass.HandObject_boy.SetActiveRecursively(true);
                GlobalClass.HandObject_girl.SetActiveRecursively(false);
                // Play is skipped while a clip is running, so repeated clicks do not restart it.
                if (!GlobalClass.HandObject_boy.animation.isPlaying)
                {
                    GlobalClass.HandObject_boy.animation.Play("choose_man");
                }

                GlobalClass.Boyhand = true;
                GlobalClass.Girlhand = false;
                Sex = SexSelect.boy;
                GetMatchPropsAndHand();

            }

            if (GUI.Button(new Rect(210, 144, 13, 13), string.Empty, "NotSelect") || GUI.Button(new Rect(223, 144, 51, 13), string.Empty))
            {
                GlobalClass.HandObject_boy.SetActiveRecursively(false);
                GlobalClass.HandObject_girl.SetActiveRecursively(true);
                if (!GlobalClass.HandObject_girl.animation.isPlaying)
                {
                    GlobalClass.HandObject_girl.animation.Play("choose_girl");
                }
                GlobalClass.Girlhand = true;
                GlobalClass.Boyhand = false;
                Sex = SexSelect.girl;
                GetMatchPropsAndHand();


            }

        }
        // This is not an else-if. When a click in the boy block switches Sex to girl, the girl
        // block also draws in the same pass.
        if (Sex == SexSelect.girl)
        {
            if (GUI.Button(new Rect(70, 144, 13, 13), string.Empty, "NotSelect") || GUI.Button(new Rect(83, 144, 51, 13), string.Empty))
            {
                GlobalClass.HandObject_boy.SetActiveRecursively(true);
                GlobalClass.HandObject_girl.SetActiveRecursively(false);
                if (!GlobalClass.HandObject_boy.animation.isPlaying)
                {
                    GlobalClass.HandObject_boy.animation.Play("choose_man");
                }
                GlobalClass.Boyhand = true;
                GlobalClass.Girlhand = false;
                Sex = SexSelect.boy;
                GetMatchPropsAndHand();



            }

            if (GUI.Button(new Rect(210, 144, 13, 13), string.Empty, "Selected") || GUI.Button(new Rect(223, 144, 51, 13), string.Empty))
            {
                GlobalClass.HandObject_boy.SetActiveRecursively(false);
                GlobalClass.HandObject_girl.SetActiveRecursively(true);
                if (!GlobalClass.HandObject_girl.animation.isPlaying)
                {
                    GlobalClass.HandObject_girl.animation.Play("choose_girl");
                }
                GlobalClass.Girlhand = true;
                GlobalClass.Boyhand = false;
                Sex = SexSelect.girl;
                GetMatchPropsAndHand();

            }

        }
    }
    /// <summary>
    /// 打开支付窗口
    /// </summary>

    void PayWindow(int windowID)
    {

        // Close hides the window and resets the quantity but, unlike the cancel button, sends
        // nothing to the server.
        if (GUI.Button(new Rect(390, 10, 16, 16), string.Empty, "bt_close"))
        {
            ShowPaywindow = false;
            BuyNum = "1";
        }
        List<MessageStruct.EShopPropList> tempSearch = new List<MessageStruct.EShopPropList>();
        // The rest of the window reads tempSearch[0], so PropId must match a catalog entry;
        // indexing an empty list throws.
        tempSearch.AddRange(GlobalClass.EShopPropList.FindAll(item => item.propID == PropId));


        GUI.contentColor = Color.white;
        // For isMoneyProp 1, prices come from price and vipPrice and are paid from WalletMoney.
        // Otherwise they come from sqPrice and vipSqPrice and are paid from ShenqiBi.
        bool isMoneyProp = (tempSearch[0].isMoneyProp == 1) ? true : false;
        if (isMoneyProp)
        {
            GUI.Label(new Rect(53, 76, 100, 100), string.Empty, "kuang_yin");
        }
        else
        {
            GUI.Label(new Rect(53, 76, 100, 100), string.Empty, "kuang_jin");
        }

        // Icon textures are looked up by prop id, so id 12 loads Common/images/Props/Prop_12.
        GUI.Label(new Rect(60, 80, 92, 92), Resources.Load("Common/images/Props/Prop_" + PropId) as Texture);

        if (tempSearch[0].isHot == 1)
        {
            GUI.Label(new Rect(54, 76, 42, 42), string.Empty, "hot");
        }

        string propName = tempSearch[0].propName;
        GUI.Label(new Rect(157, 73, 150, 30), propName, SetGUIStyle.SetFontStyle(13, new Color(0.47058824f, 0.47058824f, 0.47058824f), FontStyle.Bold));

        // The period label starts 20 pixels past an estimate of 9 pixels per name character. A
        // 4-character name places it at x = 157 + 36 + 20 = 213.
        GUI.Label(new Rect(157 + propName.Length * 9 + 20, 73, 100, 30), AnalysisTime(tempSearch[0].period), "None");
        GUI.contentColor = new Color(281f / 255f, 99f / 255f, 0 / 255f);
        //初始
        int TempBuyNum = 1;

        // TempBuyNum starts at 1 on every frame and is parsed from BuyNum only in the money branch
        // for prices under 10000. Every other prop is priced and sent with quantity 1.
        if (!isMoneyProp)
        {
            // Stored sq prices go through Common.SQChu10 before display, and N1 formats them with
            // one decimal.
            GUI.Label(new Rect(205, 93, 40, 25), Common.SQChu10(tempSearch[0].sqPrice).ToString("N1"));
            GUI.Label(new Rect(205, 114, 40, 25), Common.SQChu10(tempSearch[0].vipSqPrice).ToString("N1"));
        }
        else
        {
            // Prices of 10000 or more are shown divided by 10000, with the matching unit texture;
            // a price of 50000 shows as 5. The quantity field is not offered in this branch.
            if (tempSearch[0].price >= 10000)//兼容万
            {
                GUI.Label(new Rect(148, 98, 119, 14), string.Empty, "zengsongwan_tex");
                GUI.Label(new Rect(205, 93, 40, 25), (tempSearch[0].price / 10000).ToString());

                GUI.Label(new Rect(148, 120, 119, 14), string.Empty, "zengsongwan_tex");
                GUI.Label(new Rect(205, 115, 40, 25), (tempSearch[0].vipPrice / 10000).ToString());
            }
            else
            {
                GUI.Label(new Rect(157, 155, 108, 24), string.Empty, "labaNum");
                // The quantity field appears only for money props priced under 10000, and accepts
                // at most three characters.
                BuyNum = GUI.TextField(new Rect(211, 159, 40, 25), BuyNum, 3, GUIStyle.none);

                if (string.IsNullOrEmpty(BuyNum))
                {
                    BuyNum = string.Empty;
                }
                else if (!int.TryParse(BuyNum, out TempBuyNum) && BuyNum.Length != 0)
                {
                    BuyNum = BuyNum.Substring(0, BuyNum.Length - 1);

                }
                GUI.Label(new Rect(148, 98, 119, 14), string.Empty, "zengsong_tex");
                GUI.Label(new Rect(205, 93, 40, 25), tempSearch[0].price.ToString());

                GUI.Label(new Rect(148, 120, 119, 14), string.Empty, "zengsong_tex");
                GUI.Label(new Rect(205, 115, 40, 25), tempSearch[0].vipPrice.ToString());
            }


        }
        GUI.contentColor = Color.gray;

        // Holds the balance left after paying. It is shown red with a recharge link when negative
        // and blue otherwise.
        float CurrPlayerQB = 0;

        if (tempSearch[0].giftMoney >= 10000)//兼容万
        {
            GUI.Label(new Rect(158, 138, 119, 14), string.Empty, "zengsongwan_tex");
            GUI.Label(new Rect(206, 133, 40, 25), (tempSearch[0].giftMoney / 10000).ToString("N1"));
        }
        else
        {
            GUI.Label(new Rect(148, 138, 119, 14), string.Empty, "zengsong_tex");
            GUI.Label(new Rect(206, 133, 40, 25), tempSearch[0].giftMoney.ToString("N1"));
        }
        if (!isMoneyProp)
        {
            //显示神器币
            GUI.Label(new Rect(124, 202, 100, 25), GlobalClass.CurrentPlayer.ShenqiBi.ToString("N1"));
            if (GlobalClass.CurrentPlayer.IsVIP > 0)//VIP价格
            {
                GUI.Label(new Rect(124, 230, 100, 25), Common.SQChu10(tempSearch[0].vipSqPrice).ToString("N1"));
                // Players whose IsVIP is above 0 are charged the VIP price.
                CurrPlayerQB = GlobalClass.CurrentPlayer.ShenqiBi - Common.SQChu10(tempSearch[0].vipSqPrice);
            }
            else
            {
                GUI.Label(new Rect(124, 230, 100, 25), Common.SQChu10(tempSearch[0].sqPrice).ToString("N1"));

                CurrPlayerQB = GlobalClass.CurrentPlayer.ShenqiBi - Common.SQChu10(tempSearch[0].sqPrice);
            }
        }
        else
        {
            GUI.Label(new Rect(124, 207, 119, 14), string.Empty, "zengsong_tex");
            GUI.Label(new Rect(124, 202, 100, 25), GlobalClass.CurrentPlayer.WalletMoney.ToString("N1"));


            GUI.Label(new Rect(124, 235, 119, 14), string.Empty, "zengsong_tex");
            if (GlobalClass.CurrentPlayer.IsVIP > 0)//VIP价格
            {
                GUI.Label(new Rect(124, 230, 100, 25), (tempSearch[0].vipPrice * TempBuyNum).ToString("N1"));
                // Money props multiply the unit price by the quantity. A price of 200 and quantity
                // 3 leave a WalletMoney of 1000 at 400.
                CurrPlayerQB = GlobalClass.CurrentPlayer.WalletMoney - tempSearch[0].vipPrice * TempBuyNum;
            }
            else
            {
                GUI.Label(new Rect(124, 230, 100, 25), (tempSearch[0].price * TempBuyNum).ToString("N1"));


                CurrPlayerQB = GlobalClass.CurrentPlayer.WalletMoney - tempSearch[0].price * TempBuyNum;
            }


        }

        // A negative remainder shows a recharge button whose address is built from two config
        // values. The second button of underscores is drawn one pixel to the left and serves as an
        // underline; its click result is ignored.
        if (CurrPlayerQB < 0)
        {
            GUI.contentColor = Color.red;
            GUI.Label(new Rect(124, 260, 100, 25), CurrPlayerQB.ToString("N1"));
            if (GUI.Button(new Rect(164, 260, 300, 25), "当前余额不足，请充值！"))
            {
               LoginSite.JumpUrl( UrlConfig.Instance.GetNode("URlConfig/IndexUrl")+Config.GetInstance().GetNodeValue("Config/Hall/PayCenterUrl"));
            }
            GUI.Button(new Rect(163, 260, 300, 25), "_______________________");

        }
        else
        {
            GUI.contentColor = Color.blue;
            GUI.Label(new Rect(124, 260, 100, 25), CurrPlayerQB.ToString("N1"));

        }


        // GUI.Toggle returns the current state, so the selected option re-asserts itself every
        // frame. Clicking another option moves the single true flag to it.
        if (GUI.Toggle(new Rect(50, 295, 13, 13), Buy, string.Empty, "bt_SelectionGridOption"))
        {

            Buy = true;
            Send = false;
            MSR = false;
        }

        if (GUI.Toggle(new Rect(105, 295, 13, 13), Send, string.Empty, "bt_SelectionGridOption"))
        {

            Buy = false;
            Send = true;
            MSR = false;
        }
        if (GUI.Toggle(new Rect(197, 295, 13, 13), MSR, string.Empty, "bt_SelectionGridOption"))
        {

            Buy = false;
            Send = false;
            MSR = true;

        }
        // Gift-to-friend mode shows the picked nick and a drop-down button that opens or closes
        // the friend picker.
        if (Send)
        {
            GUI.Label(new Rect(50, 315, 126, 20), string.Empty, "sc_srk");
            GUI.Label(new Rect(185, 314, 150, 25), "请选择好友！");
            GUI.Label(new Rect(55, 315, 100, 20), SelectFriendName, GUIStyle.none);
            if (GUI.Button(new Rect(152, 316, 16, 16), string.Empty, "bt_xialatiao"))
            {
                ShowSelectFriends = !ShowSelectFriends;
            }
        }
        if (MSR)
        {
            GUI.Label(new Rect(50, 315, 126, 20), string.Empty, "sc_srk");
            // The stranger's account is typed directly here, capped at 12 characters.
            MSRName = GUI.TextField(new Rect(50, 315, 126, 20), MSRName, 12, GUIStyle.none);
            GUI.Label(new Rect(185, 314, 150, 25), "请输入赠送玩家登陆账号！");
        }
        // Confirm dispatches on the selected mode. Each network send is gated by IsShopClick, so
        // only one request leaves until that flag is cleared.
        if (GUI.Button(new Rect(117, 353, 74, 27), string.Empty, "bt_qrzf"))
        {
            if (Buy)
            {
                bool sexSel = false;
                // A prop sex code of 0 with a male player, or 1 with a female player, sets sexSel,
                // which blocks the purchase with the mismatch message. Any other code, including
                // 3, lets the purchase through.
                switch (tempSearch[0].sex)
                {
                    case (int)SexSelect.boy:
                        if (GlobalClass.CurrentPlayer.Sex)
                            sexSel = true;
                        break;
                    case (int)SexSelect.girl:
                        if (!GlobalClass.CurrentPlayer.Sex)
                            sexSel = true;
                        break;
                    default:
                        sexSel = false;
                        break;

                }
                if (sexSel)
                {
                    MessageBufferStruct tempMsg = new MessageBufferStruct();
                    tempMsg.Msg = "你选择的道具与您的性别不符";
                    tempMsg.MsgType = MsgDialogType.Infomation;
                    GlobalClass.MsgBox.AddToBuffer(tempMsg);
                    return;
                }
                MessageStruct.BuyItem buyMsg = new MessageStruct.BuyItem();

                // The buy request carries the prop id, this frame's quantity and money type 0.
                buyMsg.propID = tempSearch[0].propID;
                buyMsg.num = TempBuyNum;
                buyMsg.moneyType = 0;

                if (!IsShopClick)
                {

                    if (Form != null)
                    {
                        Form.SendData(buyMsg, 200, (int)EVENT_NET.E_HALL_BUYITEMREQ);
                    }
                    else
                    {
                        SmartForm.SendData(buyMsg, 200, (int)EVENT_NET.E_HALL_BUYITEMREQ);
                    }
                    IsShopClick = true;
                }

                // The quantity resets even when IsShopClick held the request back.
                BuyNum = "1";
            }
            else if (Send)
            {
                // Gifting to a friend requires that a nick has been picked.
                if (SelectFriendName.Length > 0 && !string.IsNullOrEmpty(SelectFriendName))
                {

                    MessageStruct.FriendInfo tempFriend = new MessageStruct.FriendInfo();
                    try
                    {
                        // The picked nick is trimmed of NUL characters before it is compared with
                        // each friend's userNick.
                        tempFriend = GlobalClass.MyFriendList.Find(item => item.userNick.Equals(SelectFriendName.Trim(new char[1])));
                        Common.Log("fi.sex:" + tempFriend.bBoy + "______temp[0].sex:" + tempSearch[0].sex);
                        // A friend whose bBoy differs from the prop's sex code blocks the gift,
                        // unless the prop's code is 3.
                        if (tempFriend.bBoy != (tempSearch[0].sex))
                        {
                            if (tempSearch[0].sex != 3)
                            {
                                MessageBufferStruct tempMsg = new MessageBufferStruct();
                                tempMsg.Msg = "您选择的道具与您好友的性别不符";
                                tempMsg.MsgType = MsgDialogType.Infomation;
                                GlobalClass.MsgBox.AddToBuffer(tempMsg);
                                return;
                            }
                        }
                        if (tempFriend.userNick.Length > 0)
                        {
                            MessageStruct.PresentItem sendMsg = new MessageStruct.PresentItem();

                            sendMsg.propID = tempSearch[0].propID;
                            sendMsg.num = TempBuyNum;
                            sendMsg.moneyType = 0;
                            sendMsg.friendID = tempFriend.userId;
                            // Players flagged CanNotGive cannot gift prop ids 8 or 9; the click
                            // ends without a message.
                            if (GlobalClass.CurrentPlayer.CanNotGive)
                                if (sendMsg.propID == 8 || sendMsg.propID == 9)
                                {
                                    return;
                                }
                            if (!IsShopClick)
                            {

                                if (Form != null)
                                {
                                    Form.SendData(sendMsg, 200, (int)EVENT_NET.E_HALL_PRESENT_CLIENT_REQ);
                                }
                                else
                                {
                                    SmartForm.SendData(sendMsg, 200, (int)EVENT_NET.E_HALL_PRESENT_CLIENT_REQ);
                                }
                                IsShopClick = true;
                            }
                        }
                    }
                    catch (Exception ex) { Common.Log("赠送Error:" + ex.Message); }
                }
            }
            else if (MSR)
            {
                //赠送陌生人
                if (MSRName.Length <= 0)
                {
                    MessageBufferStruct tempMsg = new MessageBufferStruct();
                    tempMsg.Msg = "请输入赠送玩家游戏账号！";
                    tempMsg.MsgType = MsgDialogType.Infomation;
                    GlobalClass.MsgBox.AddToBuffer(tempMsg);
                    return;
                }
                //开始赠送；
                try
                {
                    MessageStruct.PresentItem sendMsg = new MessageStruct.PresentItem();

                    sendMsg.propID = tempSearch[0].propID;
                    sendMsg.num = TempBuyNum;
                    sendMsg.moneyType = 0;
                    // A stranger gift sends friendID 0 and carries the typed account in
                    // sendAccount.
                    sendMsg.friendID = 0;
                    sendMsg.sendAccount = MSRName;
                    if (GlobalClass.CurrentPlayer.CanNotGive)
                        if (sendMsg.propID == 8 || sendMsg.propID == 9)
                        {
                            return;
                        }
                    if (!IsShopClick)
                    {
                        if (Form != null)
                        {
                            Form.SendData(sendMsg, 200, (int)EVENT_NET.E_HALL_PRESENT_CLIENT_REQ);
                        }
                        else
                        {
                            SmartForm.SendData(sendMsg, 200, (int)EVENT_NET.E_HALL_PRESENT_CLIENT_REQ);
                        }
                        IsShopClick = true;
                    }


                }
                catch (Exception ex)
                {
                    Common.Log("赠送陌生人Error_:" + ex.Message);
                }
            }

        }

        // Cancel, unlike the close button, also sends the cancel-buy request to the server.
        if (GUI.Button(new Rect(220, 353, 74, 27), string.Empty, "bt_cancel"))
        {
            ShowPaywindow = false;
            if (Form != null)
            {
                Form.SendData(200, (int)EVENT_NET.E_HALL_CANCELBUYITEMREQ);
            }
            else
            {
                SmartForm.SendData(200, (int)EVENT_NET.E_HALL_CANCELBUYITEMREQ);
            }
            BuyNum = "1";
        }


    }

    /// <summary>
    /// Friend picker with one 20-pixel row per friend in a scroll view whose content height is
    /// count*20+4. Six friends give 124 pixels, more than the 100-pixel view, so it scrolls.
    /// Picking a row stores the nick and closes the picker.
    /// </summary>
    void ShowFriends(int id)
    {

        Common.ScrollBackGround(new Rect(102, 0, 23, 100), Resources.Load("Common/images/gift_scroll") as Texture2D);
        GUI.contentColor = Color.black;
        SelectFriendScrollPostion = GUI.BeginScrollView(new Rect(0, 0, SelectFriendsRect.width, 100), SelectFriendScrollPostion, new Rect(0, 0, 102, GlobalClass.MyFriendList.Count * 20 + 4));
        for (int i = 0; i < GlobalClass.MyFriendList.Count; i++)
        {

            GUI.Box(new Rect(1, i * 20 + 2, 101, 21), string.Empty, "ShowName");
            if (GUI.Button(new Rect(6, i * 20 + 2, 90, 20), GlobalClass.MyFriendList[i].userNick))
            {
                SelectFriendName = GlobalClass.MyFriendList[i].userNick;
                ShowSelectFriends = false;
            }
        }
        GUI.EndScrollView();
    }
    /// <summary>
    /// 显示可购买的道具列表
    /// </summary>
    void ShowScrollEprops(List<MessageStruct.EShopPropList> temp)
    {

        // The grid has two columns and Row rounds up, so 5 items give 3 rows.
        int Colum = 2;//列数
        int Row;//行行数
        if (temp.Count % Colum == 0)
        {
            Row = temp.Count / Colum;
        }
        else
        {
            Row = temp.Count / Colum + 1;
        }
        ScrollBg();
        for (int i = 0; i < Row; i++)
        {
            for (int k = 0; k < Colum; k++)
            {
                int SepNum = i * Colum + k;
                // On the last row of an odd count the second column is skipped, so with 5 items
                // index 5 is never read.
                if (i == Row - 1 && k == Colum - 1 && temp.Count % 2 != 0)
                {
                    break;
                }
                // Prop ids 8 and 9 are left out for players whose WalletMoney is below 1000000.
                if ((temp[SepNum].propID == 8 || temp[SepNum].propID == 9) && GlobalClass.CurrentPlayer.WalletMoney < 1000000)
                {
                    continue;
                }
                int offsetX = 8;//显示出来的间距
                int selctedArrayX = 0;
                int selectedArrayY = 0;
                // The selected index is split into row and column the same way as in
                // ShowMyPropsList.
                if (SelectGridNum != -1)
                {
                    selctedArrayX = SelectGridNum / Colum;
                    selectedArrayY = SelectGridNum % Colum;
                }

                bool isMoneyProp = (temp[SepNum].isMoneyProp != 0) ? true : false;

                GUI.contentColor = Color.white;

                int ShorePropName = temp[SepNum].propName.Length;

                #region 道具文字处理
                if (!isMoneyProp)
                {
                    string sqPrice;
                    if (temp[SepNum].sqPrice != 0)
                    {
                        sqPrice = Common.SQChu10(temp[SepNum].sqPrice).ToString();
                        // A whole-number price string gets ".0" appended, so "3" becomes "3.0" and
                        // prices with and without a fraction both show one decimal.
                        sqPrice = sqPrice.IndexOf('.') != -1 ? sqPrice : sqPrice.Insert(sqPrice.Length, ".0");

                    }
                    string vipSqPrice;
                    if (temp[SepNum].vipSqPrice != 0)
                    {
                        vipSqPrice = Common.SQChu10(temp[SepNum].vipSqPrice).ToString();
                        vipSqPrice = vipSqPrice.IndexOf('.') != -1 ? vipSqPrice : vipSqPrice.Insert(vipSqPrice.Length, ".0");
                    }
                }
                #endregion

            }

        }
    }

    /// <summary>
    /// 道具相关数据
    /// </summary>
    void ShowMyPropsList()
    {
        // Builds one display row per owned item. In-use items copy their catalog entry and get
        // IsUsing, IsWearing from isEquip, and endTime. Unused items from MyItemList copy their
        // own fields and have both flags false.
        List<MessageStruct.MyPropList> tempEsp = new List<MessageStruct.MyPropList>();
        foreach (var us in GlobalClass.MyUsingItemList)
        {
            MessageStruct.MyPropList tempProp = new MessageStruct.MyPropList();
            // Each in-use id must exist in EShopPropList for its fields to be copied.
            var tempEshopProp = GlobalClass.EShopPropList.Find(item => item.propID == us.propID);
            tempProp.propID = tempEshopProp.propID;
            tempProp.categoryID = tempEshopProp.categoryID;
            tempProp.propType = tempEshopProp.propType;
            tempProp.propName = tempEshopProp.propName;
            tempProp.price = tempEshopProp.price;
            tempProp.vipPrice = tempEshopProp.vipPrice;
            tempProp.sqPrice = tempEshopProp.sqPrice;
            tempProp.vipSqPrice = tempEshopProp.vipSqPrice;
            tempProp.giftMoney = tempEshopProp.giftMoney;
            tempProp.period = tempEshopProp.period;
            tempProp.minPropCount = tempEshopProp.minPropCount;
            tempProp.isShow = tempEshopProp.isShow;
            tempProp.isMoneyProp = tempEshopProp.isMoneyProp;
            tempProp.isHot = tempEshopProp.isHot;
            tempProp.propName = tempEshopProp.propName;
            tempProp.Intro = tempEshopProp.Intro;
            tempProp.sex = tempEshopProp.sex;


            tempProp.IsUsing = true;
            tempProp.IsWearing = (us.isEquip == 1) ? true : false;
            tempProp.endTime = us.endTime;
            tempEsp.Add(tempProp);
        }
        foreach (var us in GlobalClass.MyItemList)
        {
            MessageStruct.MyPropList tempProp = new MessageStruct.MyPropList();
            tempProp.propID = us.propID;
            tempProp.categoryID = us.categoryID;
            tempProp.propType = us.propType;
            tempProp.propName = us.propName;
            tempProp.price = us.price;
            tempProp.vipPrice = us.vipPrice;
            tempProp.sqPrice = us.sqPrice;
            tempProp.vipSqPrice = us.vipSqPrice;
            tempProp.giftMoney = us.giftMoney;
            tempProp.period = us.period;
            tempProp.minPropCount = us.minPropCount;
            tempProp.isShow = us.isShow;
            tempProp.isMoneyProp = us.isMoneyProp;
            tempProp.isHot = us.isHot;
            tempProp.propName = us.propName;
            tempProp.Intro = us.Intro;
            tempProp.sex = us.sex;

            tempProp.IsUsing = false;
            tempProp.IsWearing = false;

            tempEsp.Add(tempProp);

        }


        // Keeps only rows whose category matches the current my-items sub-tab.
        List<MessageStruct.MyPropList> SortTempEsp = new List<MessageStruct.MyPropList>();
        if (Shopmythings == ShopMythings.xingxiang)
        {
            SortTempEsp.AddRange(tempEsp.FindAll(item => item.categoryID == (int)ShopDefine.CategoryID.形象));
        }
        else if (Shopmythings == ShopMythings.xiaohaoping)
        {

            SortTempEsp.AddRange(tempEsp.FindAll(item => item.categoryID == (int)ShopDefine.CategoryID.消耗品));
        }
        else if (Shopmythings == ShopMythings.majiangzhuangyong)
        {

            SortTempEsp.AddRange(tempEsp.FindAll(item => item.categoryID == (int)ShopDefine.CategoryID.麻将装备));
        }
        int Colum = 2;//列数
        int Row;//行行数

        List<int> count = new List<int>();//数量
        // For consumables and appearance items, duplicates are merged into one row with a count,
        // using Contains and the row type's equality. Counts follow runs: A,A,B gives rows A,B
        // with counts 2,1, so the counts line up when equal entries sit next to each other.
        if (Shopmythings == ShopMythings.xiaohaoping || Shopmythings == ShopMythings.xingxiang)
        {
            List<MessageStruct.MyPropList> tempx = new List<MessageStruct.MyPropList>();
            int countNum = 1;
            for (int i = 0; i < SortTempEsp.Count; i++)
            {

                if (!tempx.Contains(SortTempEsp[i]))
                {
                    if (i > 0)
                    {
                        count.Add(countNum);
                        countNum = 1;
                    }
                    tempx.Add(SortTempEsp[i]);
                }
                else
                {
                    countNum++;
                }
                if (i == SortTempEsp.Count - 1)
                {
                    count.Add(countNum);
                }
            }
            SortTempEsp = tempx;

        }


        if (SortTempEsp.Count % Colum == 0)
        {
            Row = SortTempEsp.Count / Colum;
        }
        else
        {
            Row = SortTempEsp.Count / Colum + 1;
        }
        ScrollBg();

        for (int i = 0; i < Row; i++)
        {
            for (int k = 0; k < Colum; k++)
            {
                int SepNum = i * Colum + k;
                if (i == Row - 1 && k == Colum - 1 && SortTempEsp.Count % 2 != 0)
                {
                    break;
                }
                int offsetX = 8;//显示出来的间距
                // Each cell is 321 pixels wide and 128 tall. The cell at row 1, column 1 starts at
                // x = 321 + 8 = 329 and y = 128.
                GUI.Label(new Rect(k * 321 + offsetX, i * 128, 313, 120), string.Empty, "item_tex");
                if (GUI.Button(new Rect(k * 321, i * 128, 313, 90), string.Empty, "None"))
                {
                    // An invisible button over the top 90 pixels selects the cell. The index uses
                    // the literal 2 instead of Colum, which gives the same result while the grid
                    // stays two columns.
                    SelectGridNum = i * 2 + k;
                }
                if (SelectGridNum != -1)
                {
                    int selctedArrayX = SelectGridNum / Colum;
                    int selectedArrayY = SelectGridNum % Colum;

                    // The highlight is drawn at the selected cell's position during every cell's
                    // pass, not only the selected one's.
                    GUI.Label(new Rect(selectedArrayY * 321 + offsetX, selctedArrayX * 128, 313, 120), string.Empty, "clickitem_tex");
                }

                // The frame texture shows the currency: kuang_jin for sq items and kuang_yin for
                // money items.
                bool isMoneyProp = (SortTempEsp[i * Colum + k].isMoneyProp == 0) ? false : true;
                if (!isMoneyProp)
                {
                    GUI.Label(new Rect(8 + k * 321 + offsetX, 10 + i * 128, 100, 100), string.Empty, "kuang_jin");
                }
                else
                {
                    GUI.Label(new Rect(8 + k * 321 + offsetX, 10 + i * 128, 100, 100), string.Empty, "kuang_yin");
                }
                GUI.contentColor = Color.white;
                GUI.Label(new Rect(15 + k * 321 + offsetX, 14 + i * 128, 92, 92), Resources.Load("Common/images/Props/Prop_" + SortTempEsp[i * Colum + k].propID) as Texture);
                // Worn items get the zzz badge over the corner of their icon.
                if (SortTempEsp[i * Colum + k].IsWearing)
                {
                    GUI.Label(new Rect(9 + k * 321 + offsetX, 10 + i * 128, 42, 42), string.Empty, "zzz");
                }


                GUI.contentColor = new Color(0.4f, 0.4f, 0.4f);

                //道具名字
                GUI.Label(new Rect(113 + k * 321 + offsetX, 10 + i * 128, 150, 30), SortTempEsp[i * Colum + k].propName, SetGUIStyle.SetFontStyle(13, new Color(0.47058824f, 0.47058824f, 0.47058824f), FontStyle.Bold));

                // Enum ToString gives the member name, or the number as text for an undefined
                // value, so tempType is not empty. The type or count line therefore always draws
                // and pushes the expiry line down 26 pixels.
                string tempType = ((ShopDefine.MaJiangZhuanYongType)SortTempEsp[i * Colum + k].propType).ToString();
                int offsetY = 0;
                if (!string.IsNullOrEmpty(tempType))
                {
                    //如果存在道具数量
                    if (Shopmythings == ShopMythings.xiaohaoping || Shopmythings == ShopMythings.xingxiang)
                    {

                        // count is indexed by cell, which matches SortTempEsp after the duplicate
                        // merge.
                        GUI.Label(new Rect(113 + k * 321 + offsetX, i * 128 + 33, 300, 30), "数量：" + count[i * Colum + k], SetGUIStyle.SetFontStyle(12, new Color(0.47058824f, 0.47058824f, 0.47058824f), FontStyle.Normal));

                    }
                    else
                    {
                        GUI.Label(new Rect(113 + k * 321 + offsetX, i * 128 + 33, 300, 30), "类型：" + tempType, SetGUIStyle.SetFontStyle(12, new Color(0.47058824f, 0.47058824f, 0.47058824f), FontStyle.Normal));
                    }
                    offsetY = 26;
                }
                if (SortTempEsp[i * Colum + k].IsUsing)
                {
                    // Only in-use items carry an end time to show.
                    GUI.Label(new Rect(113 + k * 321 + offsetX, i * 128 + 30 + offsetY, 300, 30), EndTimeToHour(SortTempEsp[i * Colum + k].endTime.ToCharArray()), SetGUIStyle.SetFontStyle(12, new Color(0.47058824f, 0.47058824f, 0.47058824f), FontStyle.Normal));
                }
                if (GlobalClass.ShopSelect == Shop.wodewuping)
                {
                    // Wear and release buttons appear only for 麻将装备 items on the my-items tab.
                    if (SortTempEsp[i * Colum + k].categoryID == (int)ShopDefine.CategoryID.麻将装备)
                    {
                        if (!SortTempEsp[i * Colum + k].IsWearing)
                        {
                            if (GUI.Button(new Rect(270 + k * 321 + offsetX, 93 + i * 128, 35, 19), string.Empty, "bt_zhuangzhuo"))
                            {
                                if (SortTempEsp[i * Colum + k].categoryID != (int)ShopDefine.CategoryID.麻将装备)
                                {
                                    return;

                                }
                                if (!SortTempEsp[i * Colum + k].IsUsing)//如果道具是未启用的，那么久需要在使用物品列表里管找是否为同类道具如果存在，
                                {
                                    // IsTheSamePropUsing matches on prop id, so an unused copy of
                                    // an item that is already in use cannot be worn.
                                    if (IsTheSamePropUsing(SortTempEsp[i * Colum + k]))
                                    {
                                        MessageBufferStruct tempMsg = new MessageBufferStruct();
                                        tempMsg.MsgType = MsgDialogType.Infomation;
                                        tempMsg.Msg = "您已经有同样的道具在使用中.....";
                                        GlobalClass.MsgBox.AddToBuffer(tempMsg);
                                        return;
                                    }

                                }//表示可以使用

                                // SendWearMsg releases any other equipped item of the same type
                                // before sending the wear request.
                                SendWearMsg( SortTempEsp[i * Colum + k]);

                            }
                        }
                        else
                        {
                            if (GUI.Button(new Rect(270 + k * 321 + offsetX, 93 + i * 128, 35, 19), string.Empty, "bt_jiechu"))
                            {
                                MessageStruct.CancelItem cancelItem = new MessageStruct.CancelItem();
                                cancelItem.propID = SortTempEsp[i * Colum + k].propID;
                                // The released id is kept in PropId for DeleteMyItemProps.
                                PropId = SortTempEsp[i * Colum + k].propID;
                                if (Form != null)
                                {
                                    Form.SendData(cancelItem, 200, (int)EVENT_NET.E_HALL_CANCEL_ITEM_CLIENT_REQ);
                                }
                                else
                                {
                                    SmartForm.SendData(cancelItem, 200, (int)EVENT_NET.E_HALL_CANCEL_ITEM_CLIENT_REQ);
                                }

                            }
                        }
                    }
                }
            }
        }
    }
    void ScrollBg()
    {
    }
    //道具是否存在
    bool IsTheSamePropUsing(MessageStruct.MyPropList prop)
    {

        // Returns true when any in-use item has the same prop id as prop.
        if (GlobalClass.MyUsingItemList.Exists(item => item.propID == prop.propID))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Turns a period in seconds into a label by whole days; 172800 seconds gives the two-day
    /// label. A period of 30 days reads as one month, and anything under one day or over 30 days
    /// gives an empty string.
    /// </summary>
    string AnalysisTime(int Seconds)
    {
        string tempStr = string.Empty;
        int days = Seconds / 86400;//相差的天数
        //seconds就是总的相差时间了
        switch (days)
        {
            case 1: tempStr = "（期限为一天）"; break;
            case 2: tempStr = "（期限为二天）"; break;
            case 3: tempStr = "（期限为三天）"; break;
            case 4: tempStr = "（期限为四天）"; break;
            case 5: tempStr = "（期限为五天）"; break;
            case 6: tempStr = "（期限为六天）"; break;
            case 7: tempStr = "（期限为七天）"; break;
            case 8: tempStr = "（期限为八天）"; break;
            case 9: tempStr = "（期限为九天）"; break;
            case 10: tempStr = "（期限为十天）"; break;
            case 11: tempStr = "（期限为十一天）"; break;
            case 12: tempStr = "（期限为十二天）"; break;
            case 13: tempStr = "（期限为十三天）"; break;
            case 14: tempStr = "（期限为十四天）"; break;
            case 15: tempStr = "（期限为十五天）"; break;
            case 16: tempStr = "（期限为十六天）"; break;
            case 17: tempStr = "（期限为十七天）"; break;
            case 18: tempStr = "（期限为十八天）"; break;
            case 19: tempStr = "（期限为十九天）"; break;
            case 20: tempStr = "（期限为二十天）"; break;
            case 21: tempStr = "（期限为二十一天）"; break;
            case 22: tempStr = "（期限为二十二天）"; break;
            case 23: tempStr = "（期限为二十三天）"; break;
            case 24: tempStr = "（期限为二十四天）"; break;
            case 25: tempStr = "（期限为二十五天）"; break;
            case 26: tempStr = "（期限为二十六天）"; break;
            case 27: tempStr = "（期限为二十七天）"; break;
            case 28: tempStr = "（期限为二十八天）"; break;
            case 29: tempStr = "（期限为二十九天）"; break;
            case 30: tempStr = "（期限为一个月）"; break;
            default: tempStr = string.Empty; break;
        }

        return tempStr;
    }
    /// <summary>
    /// Trims NUL padding from the end time, parses it with Convert.ToDateTime in the current
    /// culture, and formats it as year, month, day, hour and minute with Chinese unit characters. A
    /// string that does not parse throws.
    /// </summary>
    string EndTimeToHour(char[] strDate)
    {
        string tempStr = "0";
        DateTime time = System.Convert.ToDateTime(new string(strDate).Trim(new char[1]));
        tempStr = time.ToString("yyyy年MM月dd日 HH时mm分");
        tempStr = "有效期：" + tempStr;

        return tempStr;
    }
    /// <summary>
    /// Creates each hand model once and caches it in GlobalClass, then shows the hand chosen by
    /// Boyhand and plays its intro clip. Whenever Boyhand is false, the girl hand is shown.
    /// </summary>
    void LoadHand()
    {
        Quaternion rotation = new Quaternion();
        rotation.eulerAngles = Vector3.zero;
        if (GlobalClass.HandObject_boy == null)
            GlobalClass.HandObject_boy = Common.CreateHand(true, Vector3.zero, rotation, true);

        if (GlobalClass.HandObject_girl == null)
            GlobalClass.HandObject_girl = Common.CreateHand(false, Vector3.zero, rotation, true);

        if (GlobalClass.Boyhand)
        {

            GlobalClass.HandObject_girl.SetActiveRecursively(false);
            GlobalClass.HandObject_boy.SetActiveRecursively(true);
            GlobalClass.HandObject_boy.animation.Play("choose_man");
        }
        else
        {
            GlobalClass.HandObject_girl.SetActiveRecursively(true);
            GlobalClass.HandObject_boy.SetActiveRecursively(false);
            GlobalClass.HandObject_girl.animation.Play("choose_girl");
        }

    }
    /// <summary>
    /// 购买结果及更新玩家信息
    /// </summary>
    /// <param name="result"></param>
    /// <param name="flag"></param>
    public void BuySuccessUpdateUserinfo(byte result, int flag, GameObject Tip2, GameObject Tip2_content, int iosproid)
    {
        MessageBufferStruct tempMsg = new MessageBufferStruct();
        tempMsg.MsgType = MsgDialogType.Infomation;
        // Result codes handled here: 1 success, 2 balance too low, 3 currency not supported, 4
        // gift account missing, 5 sex mismatch, 6 account busy in a game. Any other code changes
        // no tip text.
        switch (result)
        {
            case 1:

                // On success the player info is requested again so balances refresh.
                if (Form != null)
                {
                    Form.SendData(200, (int)EVENT_NET.E_HALL_INFO_GET_ZIPPLAYERINFO_REQ);//更新玩家信息
                }
                else
                {
                    SmartForm.SendData(200, (int)EVENT_NET.E_HALL_INFO_GET_ZIPPLAYERINFO_REQ);//更新玩家信息
                }
                // flag 0 is a purchase and any other value a gift. Purchases on the
                // majiangzhuanyong tab report through the message box; the others use the animated
                // tip.
                if (flag == 0)
                {
                    if (GlobalClass.ShopSelect == Shop.majiangzhuanyong)
                        tempMsg.Msg = "购买成功！请到我的物品里面去试穿！";
                    else
                    {
                        NGUITools.SetActive(Tip2, true);
                        Tip2.animation.Play("creatRoom");
                        Tip2_content.GetComponent<UILabel>().text = "恭喜您，购买成功！";
                    }
                }
                else
                {
                    NGUITools.SetActive(Tip2, true);
                    Tip2.animation.Play("creatRoom");
                    Tip2_content.GetComponent<UILabel>().text = "恭喜您，赠送成功！";
                }


                // The callback is attached to tempMsg, so it runs only if that message is queued
                // below. It closes the pay window and sends the cancel request.
                tempMsg.MsgOKCallback = delegate
                {
                    ShowPaywindow = false;
                    if (Form != null)
                    {
                        Form.SendData(200, (int)EVENT_NET.E_HALL_CANCELBUYITEMREQ);
                    }
                    else
                    {
                        SmartForm.SendData(200, (int)EVENT_NET.E_HALL_CANCELBUYITEMREQ);
                    }

                };

                break;
            case 2:
                NGUITools.SetActive(Tip2, true);
                Tip2.animation.Play("creatRoom");
                Tip2_content.GetComponent<UILabel>().text = "对不起,您的账户余额不足,是否前往官网充值";
                // Confirm opens the recharge page for the player's account and plays the tip's
                // closing clip; close only plays the clip.
                UIEventListener.Get(Common.FindChild(Tip2, "Tip2_confirm")).onClick = delegate(GameObject go)
                {
                    Application.OpenURL("http://pay.example/andapp/payindex.aspx?UserID=" + GlobalClass.CurrentPlayer.Account);
                    Tip2.animation.Play("creatRoom1");
                };
                UIEventListener.Get(Common.FindChild(Tip2, "TIp2_close")).onClick = delegate(GameObject go)
                {
                    Tip2.animation.Play("creatRoom1");
                };
                // For a prop that is not a money prop, ids 7 and 3 call Hall.buyItem with
                // Hall.sqBi30 and Hall.sqBi50; other ids only log.
                if (GlobalClass.EShopPropList.Find(item => item.propID == iosproid).isMoneyProp == 1)
                {

                }
                else
                {
                    if (iosproid == 7)
                    {
                        Hall.buyItem(Hall.sqBi30);
                    }
                    if (iosproid == 3)
                    {
                        Hall.buyItem(Hall.sqBi50);
                    }
                    Debug.Log("======iosproid===="+iosproid);


                }


                break;
            case 3:
                NGUITools.SetActive(Tip2, true);
                Tip2.animation.Play("creatRoom");
                Tip2_content.GetComponent<UILabel>().text = "不支持该货币类型！";
                break;
            case 4:
                NGUITools.SetActive(Tip2, true);
                Tip2.animation.Play("creatRoom");
                Tip2_content.GetComponent<UILabel>().text = "赠送的账号不存在！";
                break;
            case 5:
                tempMsg.Msg = "赠送性别不符！";
                break;
            case 6:
                NGUITools.SetActive(Tip2, true);
                Tip2.animation.Play("creatRoom");
                Tip2_content.GetComponent<UILabel>().text = "您的账号正在游戏中，请等待游戏结束再来购买";
                break;
        }
        // Refreshes the tip's panel so any text or state set above is redrawn.
        Tip2.GetComponent<UIPanel>().Refresh();
        // The message box is queued only when Msg is not the empty string.
        if (tempMsg.Msg != string.Empty) GlobalClass.MsgBox.AddToBuffer(tempMsg);
        // After any result for prop id 14, that prop's count is requested again through whichever
        // channel is set.
        if (iosproid == 14)
        {
            if (Form != null)
            { Form.GetPropCount(iosproid); }
            else
            {
                MessageStruct.GetPropNum tempSend = new MessageStruct.GetPropNum();
                tempSend.propID = iosproid;
                SmartForm.SendData(tempSend, 200, (int)EVENT_NET.E_HALL_GET_ITEM_NUM_CLIENT_REQ);
            }
        }

    }
    /// <summary>
    /// 跳转去商城
    /// </summary>
    public void GoToShop()
    {
        // Opens the shop on tab 1, xingxiang.
        GoToShop(1);
    }
    /// <summary>
    /// 跳转去商城
    /// </summary>
    public void GoToShop(int shopType)
    {
        // Tab numbers 1 to 4 map to xingxiang, xiaohaoping, majiangzhuanyong and wodewuping; any
        // other number falls back to xingxiang. Only tabs 3 and 4 build the hands and the list
        // here, and tab 4 also puts the equipped props on the hand.
        GlobalClass.IsShop = true;
        //初始化商城默认手为当前玩家的手
        GlobalClass.Boyhand = GlobalClass.CurrentPlayer.Sex;
        GlobalClass.Girlhand = !GlobalClass.CurrentPlayer.Sex;
        switch (shopType)
        {
            case 1:
                GlobalClass.ShopSelect = Shop.xingxiang;
                break;
            case 2:
                GlobalClass.ShopSelect = Shop.xiaohaoping;
                break;
            case 3:
                GlobalClass.ShopSelect = Shop.majiangzhuanyong;
                LoadHand();
                GetMatchPropsAndHand();
                break;
            case 4:
                GlobalClass.ShopSelect = Shop.wodewuping;
                LoadHand();
                GetMatchPropsAndHand();
                AddMyItemProps();//添加启用的道具
                break;
            default:
                GlobalClass.ShopSelect = Shop.xingxiang;
                break;
        }
        // Sex is set last so the toggle matches the player's own sex even after
        // GetMatchPropsAndHand has run.
        Sex = GlobalClass.CurrentPlayer.Sex ? SexSelect.boy : SexSelect.girl;
    }
    /// <summary>
    /// 穿戴
    /// </summary>
    void SendWearMsg(MessageStruct.MyPropList prop)
    {

        // Before wearing, the first equipped item of the same type with a different id is
        // released, with PropId set to it. The server then receives the release request followed
        // by the wear request.
        foreach (var use in GlobalClass.MyUsingItemList)
        {
            // Types are looked up in MjzyList, so every in-use id must be present there.
            var tempEsp = GlobalClass.MjzyList.Find(item => item.propID == use.propID);
            if (tempEsp.propType == prop.propType && use.isEquip == 1)//如果正缷载的道具和，佩戴眼相等
            {
                if (use.propID == prop.propID)
                {
                    continue;
                }
                MessageStruct.CancelItem cancelItem = new MessageStruct.CancelItem();
                cancelItem.propID = use.propID;
                PropId = use.propID;
                if (Form != null)
                {
                    Form.SendData(cancelItem, 200, (int)EVENT_NET.E_HALL_CANCEL_ITEM_CLIENT_REQ);
                }
                else
                {
                    SmartForm.SendData(cancelItem, 200, (int)EVENT_NET.E_HALL_CANCEL_ITEM_CLIENT_REQ);
                }
                break;
            }

        }

        // The wear request is sent even when nothing was released.
        MessageStruct.UseItem wearMsg = new MessageStruct.UseItem();
        wearMsg.propID = prop.propID;
        if (Form != null)
        {
            Form.SendData(wearMsg, 200, (int)EVENT_NET.E_HALL_USE_ITEM_CLIENT_REQ);
        }
        else
        {
            SmartForm.SendData(wearMsg, 200, (int)EVENT_NET.E_HALL_USE_ITEM_CLIENT_REQ);
        }

    }
}
