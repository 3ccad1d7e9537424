// Stand-in game server: the hall shop's lists (a small catalogue of its own, no owned or equipped
// items) and the wallet query. Buy and gift results are a real server's decision: it only logs the
// request and the console's "send" answers it (send 200 510 BuyItemResult result=N, 512 for a gift).
using System.Collections.Generic;

namespace GameServer
{
    public static class Shop
    {
        // The hall shows 8 slots in list order; slot 7 is the loudspeaker (count typed in, coins),
        // props 8 and 9 cost coins and can be given, the others cost 神奇币 (price in tenths); props 3
        // and 7 (slots 1 and 4) are the ones the App Store sells when 神奇币 run short.
        static readonly object[][] Catalogue =
        {
            new object[] { 2, "一万金币", 0, 10, 10, 10000 },
            new object[] { 3, "五十万金币", 0, 500, 500, 500000 },
            new object[] { 5, "五万金币", 0, 50, 50, 50000 },
            new object[] { 6, "十万金币", 0, 100, 100, 100000 },
            new object[] { 7, "三十万金币", 0, 300, 300, 300000 },
            new object[] { 8, "金币礼盒", 1000000, 0, 0, 0 },
            new object[] { 9, "大金币礼盒", 2000000, 0, 0, 0 },
            new object[] { 14, "小喇叭", 2000, 0, 0, 0 },
        };

        /// <summary>Answers a shop request of the lobby; false if it is not one.</summary>
        public static bool Answer(Session s, int assistantId, byte[] body)
        {
            switch (assistantId)
            {
                case (int)MessageID.AssistantID.GET_ESHOP_ITEM_LIST:
                    List<object> props = new List<object>();
                    foreach (object[] p in Catalogue)
                    {
                        props.Add(Wire.Make("EShopPropList", "propID", p[0], "categoryID", 1, "propType", 1, "propName", p[1],
                            "price", p[2], "vipPrice", p[2], "sqPrice", p[3], "vipSqPrice", p[4], "giftMoney", p[5],
                            "period", 0, "minPropCount", 1, "isShow", 1, "isMoneyProp", (int)p[2] > 0 ? 1 : 0, "sex", 3,
                            "Intro", p[1]));
                    }
                    s.Send(200, (int)MessageID.AssistantID.GetEShopPropList, Wire.PackList(props));
                    return true;
                case (int)MessageID.AssistantID.GET_MY_ITEM_LIST:
                    s.Send(200, (int)MessageID.AssistantID.GetMyItemList, new byte[0]);
                    return true;
                case (int)MessageID.AssistantID.GET_MY_USING_ITEM_LIST:
                    s.Send(200, (int)MessageID.AssistantID.GetMyUsingItemList, new byte[0]);
                    return true;
                case (int)MessageID.AssistantID.ReqUserMoneyInfo:
                    s.Send(200, (int)MessageID.AssistantID.GetUserMoneyInfo,
                        Wire.Make("LobbyLoginResult", "szName", s.Account.Name, "coin", s.Account.Coins));
                    return true;
                case (int)MessageID.AssistantID.GET_BUY_ITEM:
                    Server.Log("buy " + s.Who + " " + Fields("BuyItem", body) + " (answer: send 200 510 BuyItemResult result=1..6)");
                    return true;
                case (int)MessageID.AssistantID.GET_PRESENT_ITEM:
                    Server.Log("gift " + s.Who + " " + Fields("PresentItem", body) + " (answer: send 200 512 BuyItemResult result=1..6)");
                    return true;
                case (int)MessageID.AssistantID.GET_BUY_ITEM_IOS:
                    Server.Log("app store receipt " + s.Who + " " + Fields("IOSBuyItem", body) + " (answer: send 200 519 -)");
                    return true;
            }
            return false;
        }

        public static string Fields(string structName, byte[] body)
        {
            object o = Wire.Read(structName, body);
            List<string> parts = new List<string>();
            foreach (System.Reflection.FieldInfo f in o.GetType().GetFields())
            {
                parts.Add(f.Name + "=" + f.GetValue(o));
            }
            return string.Join(" ", parts);
        }
    }
}
