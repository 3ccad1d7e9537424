// The scenes' root objects, as the Unity editor would have laid them out. No scene files exist:
// each scene is the root component the code names, on an object of its own, plus what that
// component takes from its own object.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    public static void Build(string name)
    {
        switch (name)
        {
            case "Hall":
                // The agree box is ticked in the scene, as LoginClass.IsAgree starts true.
                GameObject.Find("Checkbox").GetComponent<UIToggle>().startsActive = true;
                // The account list's label "poplable" shows the chosen account (NGUI's UILabel.SetCurrentSelection
                // on the list's onChange); remember-password is ticked in the scene, as LoginClass.IsRememberPw starts true.
                UIPopupList accounts = GameObject.Find("PopupList").GetComponent<UIPopupList>();
                EventDelegate.Add(accounts.onChange, () => GameObject.Find("poplable").GetComponent<UILabel>().text = UIPopupList.current.value);
                GameObject.Find("rempas").GetComponent<UIToggle>().startsActive = true;
                // A shop slot (prefab "Shopitem0") holds its labels and its pay panel, as the hall looks them up.
                Transform slot = ((GameObject)Resources.Load("Login/perfab/Shopitem0")).transform;
                foreach (string part in new[] { "shopitem_icon", "goods_name", "goods_price", "goods_VIPprice", "goods_giftmoney", "PayPanel/confirm_btn", "PayPanel/cancel_btn" })
                    slot.Find(part);
                // A coin ranking row (prefab "JinBIPaiMing") and a gift friend row ("firenditem") hold the labels the hall walks.
                Transform rank = ((GameObject)Resources.Load("Login/perfab/JinBIPaiMing")).transform;
                foreach (string part in new[] { "JinBiPlayer_rank", "jinbipaihang_tuhao", "JinBiPlayer_name", "JinBI_money" })
                    rank.Find(part);
                ((GameObject)Resources.Load("Login/perfab/firenditem")).transform.Find("firendname");
                // The real-name form's name and ID number fields are inputs.
                GameObject.Find("shimingusername").AddComponent<UIInput>();
                GameObject.Find("shimingusershenfen").AddComponent<UIInput>();
                GameObject hall = new GameObject("Hall");
                hall.AddComponent<cn.sharesdk.unity3d.ShareSDK>();
                hall.AddComponent<Hall>();
                break;
            case "YbmjRoom":
                // The VIP desk's coin-limit list holds four items in the scene; its label "poplable" shows
                // the chosen one (NGUI's UILabel.SetCurrentSelection on the list's onChange).
                UIPopupList limits = GameObject.Find("PopupList").GetComponent<UIPopupList>();
                limits.items.AddRange(new[] { "", "", "", "" });
                EventDelegate.Add(limits.onChange, () => GameObject.Find("poplable").GetComponent<UILabel>().text = UIPopupList.current.value);
                // A desk tile (prefab "DeskIns") holds its parts, each tagged as the code looks them up.
                Transform tile = ((GameObject)Resources.Load("Login/perfab/DeskIns")).transform;
                foreach (string part in new[] { "zhuonumber", "Enter", "huangguan", "jiabei", "jiami", "playernumber", "zhuoname" })
                    tile.Find("DeskIns_" + part).gameObject.tag = part;
                // The match room's head (prefab "MatchHead") and rank rows ("MatchItem") hold the parts the room walks.
                Transform head = ((GameObject)Resources.Load("Login/perfab/MatchHead")).transform;
                foreach (string part in new[] { "cansaiNumber", "Rank", "Mymoney" })
                    head.Find("MatchHead_" + part);
                Transform item = ((GameObject)Resources.Load("Login/perfab/MatchItem")).transform;
                foreach (string part in new[] { "MatchItem_rank", "Match_icon", "MatchItem_Rankicon", "MatchItem_playername", "MatchItem_money", "MatchItem_VIPicon" })
                    item.Find(part);
                // The guest desk's password field is an input.
                GameObject.Find("mima_input").AddComponent<UIInput>();
                // The dialog's confirm button is a child of the dialog (ReceiveInvate finds it there).
                GameObject.Find("Tip2_confirm").transform.parent = GameObject.Find("Tip2").transform;
                new GameObject("YbmjRoom").AddComponent<YBMJRoom>();
                break;
            case "MJ_Loading":
                new GameObject("MJ_Loading").AddComponent<MiddleScence>();
                break;
            case "YBMJMain":
                // Main.Init collects these by tag (names as the code reads them; # = seat 0-3).
                string[][] tagged = {
                    new[] { "MoneyNum", "moneynum_#" }, new[] { "NickName", "player_nickname_#" },
                    new[] { "LanPai_Button", "quxiao_button", "zhunbei_button", "gang_button", "chi_button", "peng_button", "hu_button",
                        "yiquantuichu_button", "koutingangang_button", "tuichu_button", "kouting_button", "jixu_button",
                        "angang_button", "angang_flash", "chi_flash", "gang_flash", "hu_anima", "hu_flash", "kouting_ting_flash",
                        "peng_flash", "piaoting_flash", "ting_flash" },
                    new[] { "JieSuan", "pingmuzhezhao", "wanjia_West", "wanjia_South", "wanjia_North", "wanjia_East", "mingganghu",
                        "anganghu", "huStyleWest", "huStyleSouth", "huStyleNorth", "huStyleEast", "mg_East", "mg_West", "mg_South",
                        "mg_North", "jingyanhu", "ag_East", "ag_West", "ag_South", "ag_North", "wanjia_self01", "gold_West",
                        "gold_South", "gold_North", "gold_East", "zhuang", "jy_West", "jy_South", "jy_North", "jy_East",
                        "wanjia_fengwei", "jiesuanjinbi", "biaoji", "js_light_dh", "jiesuanpaidian", "hu_level", "zongdianshu",
                        "jiesuanxinxi", "jiesuan_yellowlight3", "jiesuan_light_up", "jiesuan_light_down", "hujia", "f_west",
                        "f_south", "f_north", "f_east", "count", "liuju" },
                    new[] { "PlayerInfo", "money_infor_#", "player_#", "feng_#", "name_player_#", "level_#", "head_#", "informoney_#",
                        "wp_#", "win_#", "renwu_#", "ping_#", "lp_#", "loss_#", "exp_#", "dengji_#" },
                    new[] { "Table", "door_#", "portal_strips" }, new[] { "PlayerLights", "lights_#" },
                    new[] { "XiPaiBox", "scalecube_collider" },
                    new[] { "duoxuan", "hupaitishi", "nopai", "tishipai", "chi3_01", "chi3_02", "chi3_03", "chi2_01", "chi2_02",
                        "right_hu", "right", "left", "title_hu", "duogang", "ui_chi3", "ui_chi2", "gangduoxuan_0#", "teshugang_0#" } };
                foreach (string[] t in tagged)
                    for (int i = 1; i < t.Length; i++)
                        for (int k = 0; k < (t[i].EndsWith("#") ? 4 : 1); k++)
                        {
                            GameObject go = new GameObject(t[i].Replace("_0#", "_0" + (k + 1)).Replace("#", k.ToString()));
                            go.tag = t[0];
                            // The table cloth objects carry a texture (Init compares its name).
                            if (t[0] == "Table") go.renderer.material.mainTexture = new Texture2D(1, 1);
                            // The chow and kong choice tiles carry their click script and the tiles they stand for.
                            if (t[0] == "duoxuan" && go.name.Contains("_0")) { go.AddComponent<MoreSelectAction>(); go.AddComponent<MjValueAttribute>(); }
                        }
                // The piao-ting button is a prefab (Main.Init instantiates and names it), tagged as the table's buttons.
                ((GameObject)Resources.Load("MaJiang/prefab/piaotingbutton")).tag = "LanPai_Button";
                // The one-round ranking board (prefab yiquansaiend1) holds its rows, tagged as Main.Init collects them.
                Transform board = ((GameObject)Resources.Load("MaJiang/prefab/yiquansaiend1")).transform;
                foreach (string place in new[] { "first", "second", "third", "fourth" })
                    foreach (string part in new[] { "head", "level", "name", "chouma", "gold", "exp", "jiangquan" })
                        board.Find(place + "_" + part).gameObject.tag = "yiquansaiend";
                // The hand prefabs' bones that Main.InitHand collects from the hand's children.
                foreach (string sex in new[] { "boy", "girl" })
                {
                    Transform hand = ((GameObject)Resources.Load("Common/Prefab/" + sex + "_righthand")).transform;
                    if (hand.childCount > 0) continue;
                    List<string> bones = new List<string> { "mid", "wincard", "pushcard", "insertcard01", "insertcard02", "insertcard03" };
                    for (int i = 0; i <= 12; i++) bones.AddRange(new[] { "wincardpush" + i, "losecardpush" + i });
                    for (int i = 1; i <= 4; i++) bones.AddRange(new[] { "pushcard0" + i, "gang1_" + (i - 1), "pair0_" + (i - 1), "pair1_" + (i - 1), "pair2_" + (i - 1) });
                    for (int i = 1; i <= 8; i++) bones.Add("putcard0" + i);
                    bones.Add("pick4card");
                    foreach (string b in bones) new GameObject(b).transform.parent = hand;
                }
                // The other cameras (the table's 3D buttons take their rays from Second Camera1/2).
                foreach (string c in new[] { "Second Camera", "Second Camera1", "Second Camera2", "UICamera" })
                    new GameObject(c).AddComponent<Camera>();
                // The chat-history icon carries its two scale tweens (PublicGameChat plays them).
                GameObject icon = new GameObject("liaotianjiluicon");
                icon.AddComponent<TweenScale>();
                icon.AddComponent<TweenScale>();
                // Main sits on the main camera (Countdowntimer finds it there).
                GameObject camera = new GameObject("Main Camera");
                camera.tag = "MainCamera";
                camera.AddComponent<Camera>();
                Main main = camera.AddComponent<Main>();
                // Left empty in the scene (InitHand makes them): a destroyed object reads as null and is not filled.
                GameObject none = new GameObject("none");
                Object.DestroyImmediate(none);
                main.SelfHand = main.RightHand = main.DmHand = main.LeftHand = none;
                break;
            default:
                Debug.Log("no such scene: " + name);
                break;
        }
    }
}
