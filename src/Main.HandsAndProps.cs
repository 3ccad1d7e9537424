/*
 * Prepares the table's per-seat player references, the 3D hand model for each seat, and the props
 * shown on those hands, and it resets round state before a new deal. InitYiQuanUsers gives every
 * occupied seat a DeskDirection. InitHand relies on that direction to place and tag a hand, then
 * fills that seat's name-to-object dictionary (SelfHandParent, RightHandParent, DmHandParent or
 * LeftHandParent). InitProp later looks props up in that same dictionary by name, so a seat's hand
 * has to be built before its props load. ClearData empties the per-round collections and counters.
 * The PlayDicesAnimation coroutine runs the dice roll and then calls the dealing steps in a fixed
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public partial class Main : GameParent
{
    /// <summary>
    /// Walks every desk slot once. It sets the seat direction and head logo on each occupied slot
    /// and gives each one the same chip amount. The three side seats are stored in RightPlayer,
    /// DmPlayer and LeftPlayer, which InitProp later compares user IDs against.
    /// </summary>
    private void InitYiQuanUsers()
    {
        // The chip value comes from the CircleRoomInfo entry whose uRoomID equals the current
        // RoomID, and it is read once for the whole desk.
        var chip = GlobalClass.CircleRoomInfo.Find(item => item.uRoomID == GlobalClass.CurrentRoomInfo.RoomID).chip;
        for (int index = 0; index < GlobalClass.CurrenDeskInfo.UserList.Length; index++)
        {
            // A null slot is an empty seat and is skipped, so the side-player field for that
            // direction keeps whatever it held before.
            if (GlobalClass.CurrenDeskInfo.UserList[index] != null)
            {
                DeskDircetion dir = getPlayerDirection(index);
                GlobalClass.CurrenDeskInfo.UserList[index].DeskDirection = dir;
                GlobalClass.CurrenDeskInfo.UserList[index].Head = LogoLoad.GetLogo(GlobalClass.CurrenDeskInfo.UserList[index].LogoName,GlobalClass.CurrenDeskInfo.UserList[index].UserID,GlobalClass.CurrenDeskInfo.UserList[index].Sex);
                switch (dir)
                {
                    case DeskDircetion.当前:
                        // The local seat's list entry is not stored in a field. Its chips go onto
                        // GlobalClass.CurrentPlayer instead.
                        GlobalClass.CurrentPlayer.ChouMa = chip;
                        break;
                    case DeskDircetion.右边:
                        RightPlayer = GlobalClass.CurrenDeskInfo.UserList[index];
                        RightPlayer.ChouMa = chip;
                        break;
                    case DeskDircetion.对面:
                        DmPlayer = GlobalClass.CurrenDeskInfo.UserList[index];
                        DmPlayer.ChouMa = chip;
                        break;
                    case DeskDircetion.左边:
                        LeftPlayer = GlobalClass.CurrenDeskInfo.UserList[index];
                        LeftPlayer.ChouMa = chip;
                        break;
                }
            }
        }
    }


    /// <summary>
    /// Every hand built in this file goes through here, so each one gets an AnimationEvent
    /// component attached after Common.CreateHand returns it.
    /// </summary>
    GameObject InstantiateHand(bool sex, Vector3 vect, Quaternion roto)
    {


        GameObject hand = Common.CreateHand(sex, vect, roto, false);
        hand.AddComponent<AnimationEvent>();
        return hand;
    }
    /// <summary>
    /// Builds or refreshes one seat's hand using user.DeskDirection, so InitYiQuanUsers must have
    /// set that direction first. For each seat the order is: create the hand, tag every child with
    /// a seat tag, then rebuild the seat dictionary from objects carrying that tag. Along the way
    /// it hides the fingernail children and takes the "mid" mesh off its renderer.
    /// </summary>
    void InitHand(UserInfo user)
    {

        // A UserID of -1 gets no hand and no dictionary update.
        if (user.UserID == -1)
        {
            return;
        }
        GameObject[] hand;
        // Each seat's hand sits 50 units from the table centre at height 12.5 and is turned to
        // face inward. Self is at z -50 with yaw 0, right at x 50 with yaw 270, opposite at z 50
        // with yaw 180, and left at x -50 with yaw 90.
        Quaternion roto = new Quaternion();
        switch (user.DeskDirection)
        {
            #region 当前
            case DeskDircetion.当前:
                {
                    roto.eulerAngles = new Vector3(0, 0, 0);
                    // Only the self hand is reused when it already exists. After DestoryHand
                    // destroys it, Unity's null comparison makes this test true again, so a fresh
                    // hand is built.
                    if (SelfHand == null)
                    {
                        SelfHand = InstantiateHand(user.Sex, new Vector3(0, 12.5f, -50), roto);
                        SelfHand.name = "SelfHand";
                        SelfHand.transform.parent = GameObject.Find("Hand").transform;
                    }
                    // Tagging has to come before FindGameObjectsWithTag below, because that search
                    // finds the hand's children only through this tag.
                    foreach (Transform item in SelfHand.GetComponentsInChildren<Transform>())
                    {
                        item.gameObject.tag = "selfhand";
                    }

                    // The dictionary is cleared and refilled from the tagged objects. If two
                    // children share a name, whichever the search returns first is kept.
                    SelfHandParent.Clear();
                    hand = GameObject.FindGameObjectsWithTag("selfhand");
                    foreach (GameObject go in hand)
                    {
                        if (!SelfHandParent.ContainsKey(go.name))
                        {
                            SelfHandParent.Add(go.name, go);
                        }

                        // The five fingernail children are hidden and added to the shared
                        // WomanFigures list. This method never clears that list.
                        if (go.name.Equals("fingernail01") || go.name.Equals("fingernail02") || go.name.Equals("fingernail03") || go.name.Equals("fingernail04") || go.name.Equals("fingernail05"))
                        {

                            go.active = false;
                            WomanFigures.Add(go);
                        }
                    }

                    //判断手的性别

                    if (user.Sex)
                    {
                        //加载里面手的网格
                        if (RightMesh == null)
                        {
                            // The "mid" child must be present in the dictionary, or the indexer
                            // throws. Only the first hand of each sex fills the cache (RightMesh
                            // for one sex, RightMesh_Woman for the other), and that holds whatever
                            // seat it came from. Every hand then has the mesh removed from its
                            // renderer.
                            RightMesh = SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                        }
                        SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
                    }
                    else
                    {
                        if (RightMesh_Woman == null)
                        {
                            RightMesh_Woman = SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                        }
                        SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
                    }
                    // Both left-hand prefabs are loaded only once, from the self-seat branch. They
                    // are parented under "Hand" and left inactive.
                    if (LeftHandMan == null)
                    {
                        LeftHandMan = (GameObject)Instantiate(Resources.Load("Common/Prefab/boy_lefthand") as GameObject);
                        LeftHandMan.transform.parent = GameObject.Find("Hand").transform;
                        LeftHandMan.SetActiveRecursively(false);
                    }
                    if (LeftHandWoman == null)
                    {
                        LeftHandWoman = (GameObject)Instantiate(Resources.Load("Common/Prefab/girl_lefthand1") as GameObject);
                        LeftHandWoman.transform.parent = GameObject.Find("Hand").transform;
                        LeftHandWoman.SetActiveRecursively(false);
                    }

                    // The VIP overlay is created only when IsVIP equals exactly 3, and only once
                    // per seat field. It is not parented under "Hand".
                    if (user.IsVIP == 3 && vip == null)
                    {
                        vip = (GameObject)Instantiate(Resources.Load("MaJiang/spare1/VIP_me") as GameObject);
                    }
                    break;
                }
            #endregion 当前

            #region 右边
            case DeskDircetion.右边:
                {
                    roto.eulerAngles = new Vector3(0, 270, 0);
                    // The clip set depends on sex. One set loads from hand/ and the other from
                    // girl_hand/ with a "girl_" name prefix, so any code that plays these clips
                    // must use the name that matches the seat's sex.
                    if (user.Sex)
                    {
                        // Unlike the self hand, a side-seat hand is created again on every call
                        // and assigned over RightHand.
                        RightHand = InstantiateHand(user.Sex, new Vector3(50, 12.5f, 0), roto);
                        RightHand.animation.AddClip(Resources.Load("MaJiang/animations/hand/right_insertcard01") as AnimationClip, "right_insertcard01");
                        RightHand.animation.AddClip(Resources.Load("MaJiang/animations/hand/right_insertcard02") as AnimationClip, "right_insertcard02");
                        RightHand.animation.AddClip(Resources.Load("MaJiang/animations/hand/right_insertcard03") as AnimationClip, "right_insertcard03");
                    }
                    else
                    {
                        RightHand = InstantiateHand(user.Sex, new Vector3(50, 12.5f, 0), roto);
                        RightHand.animation.AddClip(Resources.Load("MaJiang/animations/girl_hand/girl_right_insertcard01") as AnimationClip, "girl_right_insertcard01");
                        RightHand.animation.AddClip(Resources.Load("MaJiang/animations/girl_hand/girl_right_insertcard02") as AnimationClip, "girl_right_insertcard02");
                        RightHand.animation.AddClip(Resources.Load("MaJiang/animations/girl_hand/girl_right_insertcard03") as AnimationClip, "girl_right_insertcard03");
                    }

                    RightHand.name = "RightHand";
                    RightHand.transform.parent = GameObject.Find("Hand").transform;
                    foreach (Transform item in RightHand.GetComponentsInChildren<Transform>())
                    {
                        item.gameObject.tag = "righthand";
                    }
                    // The tidy and push clips are shared by both sexes. Their numeric suffix marks
                    // the seat: 02 for right, 03 for opposite, 04 for left.
                    RightHand.animation.AddClip(Resources.Load("MaJiang/animations/hand/right_tidycard03") as AnimationClip, "right_tidycard03");
                    RightHand.animation.AddClip(Resources.Load("MaJiang/animations/hand/PushMJ02") as AnimationClip, "PushMJ02");
                    RightHand.animation.AddClip(Resources.Load("MaJiang/animations/hand/pushmjone02") as AnimationClip, "pushmjone02");

                    RightHandParent.Clear();
                    hand = GameObject.FindGameObjectsWithTag("righthand");
                    foreach (GameObject go in hand)
                    {
                        if (!RightHandParent.ContainsKey(go.name))
                        {
                            RightHandParent.Add(go.name, go);
                        }

                        if (go.name.Equals("fingernail01") || go.name.Equals("fingernail02") || go.name.Equals("fingernail03") || go.name.Equals("fingernail04") || go.name.Equals("fingernail05"))
                        {

                            go.active = false;
                            WomanFigures.Add(go);
                        }
                    }

                    //判断手的性别
                    if (user.Sex)
                    {
                        //加载里面手的网格
                        if (RightMesh == null)
                        {
                            RightMesh = RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                        }
                        RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
                    }
                    else
                    {
                        if (RightMesh_Woman == null)
                        {
                            RightMesh_Woman = RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                        }
                        RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
                    }

                    //加载vip

                    if (user.IsVIP == 3 && vipright == null)
                    {
                        vipright = (GameObject)Instantiate(Resources.Load("MaJiang/spare1/VIP_right") as GameObject);

                    }
                    break;
                }
            #endregion 右边

            #region 对面
            case DeskDircetion.对面:
                {
                    roto.eulerAngles = new Vector3(0, 180, 0);
                    if (user.Sex)
                    {
                        // A new opposite-seat hand is created on every call and assigned over
                        // DmHand.
                        DmHand = InstantiateHand(user.Sex, new Vector3(0, 12.5f, 50), roto);
                        DmHand.animation.AddClip(Resources.Load("MaJiang/animations/hand/dm_insertcard01") as AnimationClip, "dm_insertcard01");
                        DmHand.animation.AddClip(Resources.Load("MaJiang/animations/hand/dm_insertcard02") as AnimationClip, "dm_insertcard02");
                        DmHand.animation.AddClip(Resources.Load("MaJiang/animations/hand/dm_insertcard03") as AnimationClip, "dm_insertcard03");
                    }
                    else
                    {
                        DmHand = InstantiateHand(user.Sex, new Vector3(0, 12.5f, 50), roto);
                        DmHand.animation.AddClip(Resources.Load("MaJiang/animations/girl_hand/girl_dm_insertcard01") as AnimationClip, "girl_dm_insertcard01");
                        DmHand.animation.AddClip(Resources.Load("MaJiang/animations/girl_hand/girl_dm_insertcard02") as AnimationClip, "girl_dm_insertcard02");
                        DmHand.animation.AddClip(Resources.Load("MaJiang/animations/girl_hand/girl_dm_insertcard03") as AnimationClip, "girl_dm_insertcard03");
                    }

                    DmHand.name = "DmHand";
                    DmHand.transform.parent = GameObject.Find("Hand").transform;
                    foreach (Transform item in DmHand.GetComponentsInChildren<Transform>())
                    {
                        item.gameObject.tag = "dmhand";
                    }
                    DmHand.animation.AddClip(Resources.Load("MaJiang/animations/hand/dm_tidycard03") as AnimationClip, "dm_tidycard03");
                    DmHand.animation.AddClip(Resources.Load("MaJiang/animations/hand/PushMJ03") as AnimationClip, "PushMJ03");
                    DmHand.animation.AddClip(Resources.Load("MaJiang/animations/hand/pushmjone03") as AnimationClip, "pushmjone03");

                    DmHandParent.Clear();
                    hand = GameObject.FindGameObjectsWithTag("dmhand");
                    foreach (GameObject go in hand)
                    {
                        if (!DmHandParent.ContainsKey(go.name))
                        {
                            DmHandParent.Add(go.name, go);
                        }

                        if (go.name.Equals("fingernail01") || go.name.Equals("fingernail02") || go.name.Equals("fingernail03") || go.name.Equals("fingernail04") || go.name.Equals("fingernail05"))
                        {

                            go.active = false;
                            WomanFigures.Add(go);
                        }
                    }

                    //判断手的性别
                    if (user.Sex)
                    {
                        //加载里面手的网格
                        if (RightMesh == null)
                        {
                            RightMesh = DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                        }
                        DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
                    }
                    else
                    {
                        if (RightMesh_Woman == null)
                        {
                            RightMesh_Woman = DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                        }
                        DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
                    }

                    //加载vip
                    if (user.IsVIP == 3 && vipDM == null)
                    {
                        vipDM = (GameObject)Instantiate(Resources.Load("MaJiang/spare1/VIP_DM") as GameObject);
                    }
                    break;
                }
            #endregion 对面

            #region 左边
            case DeskDircetion.左边:
                {
                    roto.eulerAngles = new Vector3(0, 90, 0);
                    if (user.Sex)
                    {
                        // A new left-seat hand is created on every call and assigned over
                        // LeftHand.
                        LeftHand = InstantiateHand(user.Sex, new Vector3(-50, 12.5f, 0), roto);
                        LeftHand.animation.AddClip(Resources.Load("MaJiang/animations/hand/left_insertcard01") as AnimationClip, "left_insertcard01");
                        LeftHand.animation.AddClip(Resources.Load("MaJiang/animations/hand/left_insertcard02") as AnimationClip, "left_insertcard02");
                        LeftHand.animation.AddClip(Resources.Load("MaJiang/animations/hand/left_insertcard03") as AnimationClip, "left_insertcard03");
                    }
                    else
                    {
                        LeftHand = InstantiateHand(user.Sex, new Vector3(-50, 12.5f, 0), roto);
                        LeftHand.animation.AddClip(Resources.Load("MaJiang/animations/girl_hand/girl_left_insertcard01") as AnimationClip, "girl_left_insertcard01");
                        LeftHand.animation.AddClip(Resources.Load("MaJiang/animations/girl_hand/girl_left_insertcard02") as AnimationClip, "girl_left_insertcard02");
                        LeftHand.animation.AddClip(Resources.Load("MaJiang/animations/girl_hand/girl_left_insertcard03") as AnimationClip, "girl_left_insertcard03");

                    }

                    LeftHand.name = "LeftHand";
                    LeftHand.transform.parent = GameObject.Find("Hand").transform;
                    foreach (Transform item in LeftHand.GetComponentsInChildren<Transform>())
                    {
                        item.gameObject.tag = "lefthand";
                    }
                    LeftHand.animation.AddClip(Resources.Load("MaJiang/animations/hand/left_tidycard03") as AnimationClip, "left_tidycard03");
                    LeftHand.animation.AddClip(Resources.Load("MaJiang/animations/hand/PushMJ04") as AnimationClip, "PushMJ04");
                    LeftHand.animation.AddClip(Resources.Load("MaJiang/animations/hand/pushmjone04") as AnimationClip, "pushmjone04");

                    LeftHandParent.Clear();
                    hand = GameObject.FindGameObjectsWithTag("lefthand");
                    foreach (GameObject go in hand)
                    {
                        if (!LeftHandParent.ContainsKey(go.name))
                        {
                            LeftHandParent.Add(go.name, go);
                        }

                        if (go.name.Equals("fingernail01") || go.name.Equals("fingernail02") || go.name.Equals("fingernail03") || go.name.Equals("fingernail04") || go.name.Equals("fingernail05"))
                        {

                            go.active = false;
                            WomanFigures.Add(go);
                        }
                    }

                    //判断手的性别
                    if (user.Sex)
                    {
                        //加载里面手的网格
                        if (RightMesh == null)
                        {
                            RightMesh = LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                        }
                        LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
                    }
                    else
                    {
                        if (RightMesh_Woman == null)
                        {
                            RightMesh_Woman = LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh;
                        }
                        LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
                    }

                    //加载vip
                    if (user.IsVIP == 3 && vipleft == null)
                    {
                        vipleft = (GameObject)Instantiate(Resources.Load("MaJiang/spare1/VIP_left") as GameObject);
                    }
                    break;
                }
                #endregion 左边
        }
    }

    /// <summary>
    /// 加载道具
    /// </summary>
    /// <param name="userID">User id.</param>
    /// <param name="propID">Prop id.</param>
    /// <param name="propType">Prop type.</param>
    private void InitProp(int userID, int propID, int propType)
    {
        // Attaches one prop to a player's hand. Ring, finger and wrist types get a prefab parented
        // to a named child of that hand. Fingernail and tattoo types are handed to Common loaders.
        // All other types do nothing. The player is found by comparing userID with the current
        // player and the three side players.
        Debug.Log("==InitPropInitPropInitPropInitProp=======");
        string pro = string.Empty;
        // The PropID member name does three jobs: it is the child key in the seat dictionary, the
        // prefab name under Common/Prefab/, and the suffix of the spawned object's name.
        string ss = ((ShopDefine.PropID)(propID)).ToString();
        // The type arrives as an integer and is parsed through its decimal text. A number that
        // matches none of the listed types falls into the else branch.
        ShopDefine.MaJiangZhuanYongType prop_type = (ShopDefine.MaJiangZhuanYongType)System.Enum.Parse(typeof(ShopDefine.MaJiangZhuanYongType), propType.ToString());
        Debug.Log("==InitPropInitPropInitPropInitProp=====111==" + prop_type);
        if (prop_type == ShopDefine.MaJiangZhuanYongType.戒指
            || prop_type == ShopDefine.MaJiangZhuanYongType.拇指
            || prop_type == ShopDefine.MaJiangZhuanYongType.食指
            || prop_type == ShopDefine.MaJiangZhuanYongType.无名指
            || prop_type == ShopDefine.MaJiangZhuanYongType.小指
            || prop_type == ShopDefine.MaJiangZhuanYongType.腕)
        {
            Debug.Log("==InitPropInitPropInitPropInitProp=====22222==" + prop_type);
            GameObject obj = null;
            // If userID matches no seat, the method returns without spawning anything.
            if (userID == GlobalClass.CurrentPlayer.UserID)
            {
                pro = "proself_";
                Debug.Log("==InitPropInitPropInitPropInitProp=====33333==" + ss);
                // The prop needs a child with exactly the PropID name inside the seat's hand.
                // Without one, nothing is attached.
                if (SelfHandParent.ContainsKey(ss))
                {
                    obj = SelfHandParent[ss];

                    Debug.Log("==InitPropInitPropInitPropInitProp=====444444==");
                }
                else
                {
                    return;
                }
            }
            else if (userID == RightPlayer.UserID)
            {
                pro = "proright_";
                if (RightHandParent.ContainsKey(ss))
                {
                    obj = RightHandParent[ss];
                }
                else
                {
                    return;
                }
            }
            else if (userID == DmPlayer.UserID)
            {
                pro = "prodm_";
                if (DmHandParent.ContainsKey(ss))
                {
                    obj = DmHandParent[ss];
                }
                else
                {
                    return;
                }
            }
            else if (userID == LeftPlayer.UserID)
            {
                pro = "proleft_";
                if (LeftHandParent.ContainsKey(ss))
                {
                    obj = LeftHandParent[ss];
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }
            // The name is the seat prefix plus the PropID name. For example, a right-seat player
            // with prop name X gives "proright_X". This lets a second call find the existing
            // instance.
            string objName = pro + ss;
            // The search is scene-wide. If an object with that name already exists, it is added to
            // PropObjList again and no new copy is made.
            GameObject pro_obj = GameObject.Find(objName);
            if (pro_obj != null)
            {
                PropObjList.Add(pro_obj);
                return;
            }
            GameObject pro_obj1 = (GameObject)Object.Instantiate(Resources.Load("Common/Prefab/" + ss));
            pro_obj1.name = objName;
            if (obj == null)
            {
                return;
            }
            // The prop sits exactly at the child's origin, with zero local position, identity
            // rotation and unit scale, so it follows that bone.
            pro_obj1.transform.parent = obj.transform;
            pro_obj1.transform.localPosition = Vector3.zero;
            PropObjList.Add(pro_obj1);
            Quaternion roto = new Quaternion();
            roto.eulerAngles = Vector3.zero;
            pro_obj1.transform.localRotation = roto;
            pro_obj1.transform.localScale = new Vector3(1f, 1f, 1f);
            // When ConstString.ThreeDhand is false, the prop is still created and listed but left
            // inactive.
            if (!ConstString.ThreeDhand)
            {
                pro_obj1.active = false;
            }
        }
        else
        {
            string mj_tag = string.Empty;
            bool selfsex = false;
            // These branches pick the seat tag and the sex used for fingernail and tattoo props.
            // If no seat matches, mj_tag stays empty.
            if (userID == GlobalClass.CurrentPlayer.UserID)
            {
                mj_tag = "selfhand";
                selfsex = GlobalClass.CurrentPlayer.Sex;
            }
            else if (userID == RightPlayer.UserID)
            {
                mj_tag = "righthand";
                selfsex = RightPlayer.Sex;
            }
            else if (userID == DmPlayer.UserID)
            {
                mj_tag = "dmhand";
                selfsex = DmPlayer.Sex;
            }
            else if (userID == LeftPlayer.UserID)
            {
                mj_tag = "lefthand";
                selfsex = LeftPlayer.Sex;
            }
            GameObject[] Handmid = GameObject.FindGameObjectsWithTag(mj_tag);
            GameObject obj = null;
            string findMid = string.Empty;
            // Both sexes look for the same child name, "mid".
            if (selfsex)//男
            {
                findMid = "mid";
            }
            else//女
            {
                findMid = "mid";
            }
            // obj becomes the first tagged object named "mid", which is the object whose mesh
            // InitHand removed. It stays null if no such object turns up.
            foreach (GameObject go in Handmid)
            {
                if (go.name.Equals(findMid))
                {
                    obj = go;
                    break;
                }
            }

            // Fingernail props take the whole seat dictionary, so the loader can reach the
            // fingernail children by name. Tattoo props take only the "mid" object and the seat's
            // sex.
            if (prop_type == ShopDefine.MaJiangZhuanYongType.手指甲)
            {
                if (userID == GlobalClass.CurrentPlayer.UserID)
                {
                    Common.LoadFigernailInGame(ss, SelfHandParent);
                }
                else if (userID == RightPlayer.UserID)
                {
                    Common.LoadFigernailInGame(ss, RightHandParent);
                }
                else if (userID == DmPlayer.UserID)
                {
                    Common.LoadFigernailInGame(ss, DmHandParent);
                }
                else if (userID == LeftPlayer.UserID)
                {
                    Common.LoadFigernailInGame(ss, LeftHandParent);
                }
            }
            else if (prop_type == ShopDefine.MaJiangZhuanYongType.纹身)
            {
                Common.LoadWenShengInGame(ss, obj, selfsex);
                Debug.Log("==纹身纹身纹身纹身纹身纹身=======");
            }
        }
    }

    /// <summary>
    /// Maps the desk index to a direction and destroys that seat's hand. The field keeps its
    /// reference, and the object reads as null once destruction completes.
    /// </summary>
    void DestoryHand(int deskIndex)
    {
        DeskDircetion dir = getPlayerDirection(deskIndex);
        switch (dir)
        {
            case DeskDircetion.当前:
                {
                    Destroy(SelfHand);
                    break;
                }
            case DeskDircetion.右边:
                {
                    Destroy(RightHand);
                    break;
                }
            case DeskDircetion.对面:
                {
                    Destroy(DmHand);
                    break;
                }
            case DeskDircetion.左边:
                {
                    Destroy(LeftHand);
                    break;
                }
        }
    }
    /// <summary>
    /// 清空数据.
    /// </summary>
    void ClearData()
    {
        // Resets round state before the next deal. The pile parents go back to the origin, and
        // every tile, wall, hand, flower and shown-tile collection is cleared. These collections
        // are emptied but their objects are not destroyed here, which is what DestroyMj is for.
        BGMusicObject.audio.loop = true;
        //清盘面牌
        MyPQParent.transform.position = Vector3.zero;
        DmPQParent.transform.position = Vector3.zero;
        LeftPQParent.transform.position = Vector3.zero;
        RightPQParent.transform.position = Vector3.zero;
        #region 各家出的牌
        MyListMajiang.Clear();
        MyOutMJs.Clear();
        LeftPlayerOutMJs.Clear();
        RightPlayerOutMJs.Clear();
        OppositePlayerOutMJs.Clear();
        #endregion

        #region 各家亮的牌
        MyLanPaiMJs.Clear();
        LeftLanPaiMJs.Clear();
        RightLanPaiMJs.Clear();
        DmLanPaiMJs.Clear();

        MyListLanPaiMJs.Clear();
        MyListLanPaiMJs.Clear();

        #endregion
        PengGangList.Clear();
        DicPaiQaing.Clear();
        MyPaiQiang.Clear();
        LeftPaiQiang.Clear();
        RightPaiQiang.Clear();
        DmPaiQiang.Clear();
        // Reset values: pos 0, PaiQiangIndex -1 and LastOutPlayerDeskIndex -1. These mean nothing
        // has been taken from the wall and nobody has discarded yet.
        pos = 0;
        PaiQiangIndex = -1;
        #region 各家的手牌
        MyShouPai.Clear();
        LeftShouPai.Clear();
        RightShouPai.Clear();
        DmShouPai.Clear();
        #endregion
        MyListMajiang.Clear();
        MyHuaPaiList.Clear();
        LeftHuaPaiList.Clear();
        RightHuaPaiList.Clear();
        DmHuaPaiList.Clear();
        //初始化剩余牌数

        PaiQiangNum = 85;
        PaiQiangJiShuQi();
        PaiQiangNum = 84;//84
        GeWei.active = false;
        ShiWei.active = false;
       
        IsTuoGuanIng = false;

        IsTingPaiIng = false;
        PiaoTingIngType = -1;

        DmPlayerTingPai = false;
        LeftPlayerTingPai = false;
        RightPlayerTingPai = false;
        rightPlayerPiaoTing = false;
        DmPlayerPiaoTing = false;
        leftPlayerPiaoTing = false;
        IsBuPaiReducePaiQiang = false;
        LastOutPlayerDeskIndex = -1;
        // The four per-seat QiPai counters start at 1, not 0.
        QiPaiSelfNum = 1;
        QiPaiRightNum = 1;
        QiPaiLeftNum = 1;
        QiPaiDmNum = 1;

        DestoryHuPaiTiShi();

        MyLanPaiLength = 0f;
        RightLanPaiLength = 0f;
        DmLanPaiLength = 0f;
        LeftLanPaiLength = 0f;

        GangNum = 0;
        HuListTip.Clear();
        YeSeObject.Clear();
        OutCardIndex = -1;
        // These arrays hold one entry per seat, four in all, and are replaced with fresh all-false
        // or all-zero arrays rather than cleared in place.
        KouTingHelp2 = new bool[] { false, false, false, false };
        KouTingHelp = new byte[] { 0, 0, 0, 0 };
        // AllFanShu returns to 1, not 0.
        AllFanShu = 1;
        RoomTaskInstance.DestroyMissionTip();
        haidigang = new bool[] { false, false, false, false };
       
    }


    /// <summary>
    /// Destroys every object in the list but leaves its entries in place. The caller must clear the
    /// list itself.
    /// </summary>
    void DestroyMj(List<GameObject> GameObjects)
    {
        GameObjects.ForEach(item =>
        {
            Destroy(item);
        });
    }

    /// <summary>
    /// Destroys every value in the dictionary and leaves the keys in place.
    /// </summary>
    void DestroyMj(Dictionary<string, GameObject> GameObjects)
    {
        foreach (GameObject go in GameObjects.Values)
        {
            Destroy(go);
        }
    }

    /// <summary>
    /// Deactivates every object in the dictionary without removing any of them.
    /// </summary>
    void SetObjectFalse(Dictionary<string, GameObject> GameObjects)
    {
       
        foreach (GameObject obj in GameObjects.Values)
        {
          
            obj.active = false;
        }
    }

    /// <summary>
    /// 播放筛子的动画
    /// </summary>
    public IEnumerator PlayDicesAnimation(int DicesNum)
    {
        // This is a coroutine, so it only runs when started with StartCoroutine. DicesNum is only
        // logged. The dice faces come from the ShaiZiNum field.
        Debug.Log("=============shaizi===========--------------DicesNum-" + DicesNum);

        Shaizigai.SetActive(false);

        // There is a 1-second pause before the dice sound and roll begin.
        yield return new WaitForSeconds(1.0f);
        AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["touzi"]);
        ChangeShaiZiEulerAngles(ShaiZiNum);


        GameObject dices = GameObject.Find("dices");
        AnimationState dicesAnimationState = dices.animation["Take 001"];

        // Speed 1.6 plays the "Take 001" clip at 1.6 times its normal rate.
        dicesAnimationState.speed = 1.6f;
        dices.animation.Play();

        // Dealing starts 3 seconds after the call. When hongdian is 1, a camera move and 2 more
        // seconds push that to 5 seconds.
        yield return new WaitForSeconds(2f);

        if (hongdian == 1)
        {
            // This moves the camera to the stored HongDianPos position and HongDianRotate
            // rotation, passing 0.1 as the third argument.
            StartCoroutine(CameraMoveTo(CameraPos["HongDianPos"], CameraRotate["HongDianRotate"], 0.1f));

            //播放红点加背的动画
            yield return new WaitForSeconds(2f);
        }

        Shaizigai.active = true;

        // IsEndTouzi is set before the dealing calls, so anything checking it during dealing sees
        // the roll as finished.
        IsEndTouzi = true;

        // The three dealing steps run in this fixed order, and HongDianJiaBei is started as a
        // separate coroutine only after all three have been called.
        ShouPaiAnimation();
        MaPai();
        PaiQiangReduce();

        StartCoroutine(HongDianJiaBei(0));
    }
}
