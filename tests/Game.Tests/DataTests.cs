// Tests of the message packing (DataParse with MessageStruct/YbmjDataClass records), the remembered
// accounts (PlayerLoginInfoList over DesHelper) and the advertisement reply reader (XmlHelper).
using System;
using System.Linq;
using Xunit;

[Collection("GlobalState")]
public class DataTests
{
    // The framing of CommonParent.SendData: a 20-byte head, then the body, base64, read back by
    // OnExtensionResponse through ReceiveData, which cuts the text at the first '%'.
    [Fact]
    public void Message_goes_out_and_back_as_head_and_body()
    {
        var room = new MessageStruct.GameRoomInfo { uRoomID = 7, szGameRoomName = "新手场", szServiceIP = "127.0.0.1", uServicePort = 9350, limitMoney = -3 };
        byte[] body = DataParse.DataPackage(room);
        byte[] head = DataParse.DataPackage(new MessageStruct.NetMessageHead { uMessageSize = 20 + body.Length, bMainID = 200, bAssistantID = 206 });
        Assert.Equal(20, head.Length);

        byte[] received;
        byte[] gotHead = DataParse.ReceiveData(Convert.ToBase64String(head.Concat(body).ToArray()) + "%", out received);
        MessageStruct.NetMessageHead h = DataParse.AnalysisData<MessageStruct.NetMessageHead>(gotHead);
        Assert.Equal(new[] { 20 + body.Length, 200, 206 }, new[] { h.uMessageSize, h.bMainID, h.bAssistantID });

        MessageStruct.GameRoomInfo r = DataParse.AnalysisData<MessageStruct.GameRoomInfo>(received);
        Assert.Equal(new object[] { 7, "新手场", "127.0.0.1", 9350, -3 }, new object[] { r.uRoomID, r.szGameRoomName, r.szServiceIP, r.uServicePort, r.limitMoney });
    }

    // Lists (rooms, desks, ranks...) arrive as fixed-size records back to back; a short tail is dropped.
    [Fact]
    public void Record_list_is_split_by_record_size()
    {
        byte[] one = DataParse.DataPackage(new MessageStruct.GameRoomInfo { uRoomID = 1, szGameRoomName = "a" });
        byte[] two = DataParse.DataPackage(new MessageStruct.GameRoomInfo { uRoomID = 2, szGameRoomName = "b" });
        var list = DataParse.ByteListToStructList<MessageStruct.GameRoomInfo>(one.Concat(two).Concat(new byte[5]).ToArray());
        Assert.Equal(new[] { "1a", "2b" }, list.Select(r => r.uRoomID + r.szGameRoomName).ToArray());
    }

    // The round-end record carries four ints a seat per field (Main.RecomeAndRequests.cs CircleEnd).
    [Fact]
    public void Round_end_record_carries_four_ints_a_field()
    {
        var end = new YbmjDataClass.CircleEnd
        {
            wlwallet = new[] { 1, -2, 3, 4 }, level = new int[4], exper = new int[4], lottery = new int[4],
            wlchip = new int[4], crank = new int[4], deskStation = new[] { 0, 1, 2, 3 }
        };
        byte[] data = DataParse.DataPackage(end);
        Assert.Equal(112, data.Length);
        YbmjDataClass.CircleEnd back = DataParse.AnalysisData<YbmjDataClass.CircleEnd>(data);
        Assert.Equal(end.wlwallet, back.wlwallet);
        Assert.Equal(end.deskStation, back.deskStation);
    }

    // The login sends the password as lowercase MD5 hex; a desk password is padded with spaces to 6.
    [Fact]
    public void Password_forms_sent_to_the_server()
    {
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", DataParse.Encrypt("abc"));
        Assert.Equal("", DataParse.Encrypt(""));
        Assert.Equal("12    ", new string(DataParse.InitCharArray("12".ToCharArray(), 6, ' ')));
    }

    // LoginClass keeps the remembered accounts in PlayerPrefs "playerlogininfolist" and, on login,
    // removes the entry with the same name (whatever its password) before putting it first.
    [Fact]
    public void Remembered_accounts_survive_the_round_trip()
    {
        var saved = new PlayerLoginInfoList();
        saved.Add(new PlayerLoginInfo("alice", "pw1", false));
        saved.Add(new PlayerLoginInfo("张三", string.Empty, false));
        string text = saved.ToString();
        Assert.DoesNotContain("alice", text);

        var loaded = new PlayerLoginInfoList(text + ",broken");
        Assert.Equal(new[] { "alice/pw1", "张三/" }, loaded.Select(p => p.Name + "/" + p.Pwd).ToArray());
        Assert.True(loaded.Remove(new PlayerLoginInfo("alice", "new", false)));
        Assert.Equal("张三", loaded.Single().Name);
    }

    // AdvertisementView reads the id/itemUrl/linkUrl attributes of the reply's <item>.
    [Theory]
    [InlineData("<item id=\"3\" itemUrl=\"http://127.0.0.1/a.png\"/>", "item", "id", "3")]
    [InlineData("<error/>", "item", "id", "")]
    [InlineData("<item/>", "item", "id", "")]
    public void Advertisement_reply_is_read_by_node_and_attribute(string xml, string node, string attribute, string value)
    {
        Assert.Equal(value, XmlHelper.Read(xml, node, attribute));
    }
}
