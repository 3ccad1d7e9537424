using System;
using SmartFoxClientAPI;

/// <summary>
/// Wrapper around the SmartFox 1.x client for the hall (lobby) connection. Every instance uses the
/// same static client, so "new SmartFox()" anywhere sees and drives the one hall connection.
/// Connection is the second, separate client that CommonParent uses for the room and game server.
/// Events of both clients go to the static SFSEvent handlers when ProcessEventQueue is called.
/// </summary>
public class SmartFox
{
    private static SmartFoxClient hallClient = new SmartFoxClient();
    private static SmartFoxClient connection = null;

    public SmartFox()
    {
    }

    /// <summary>
    /// The room/game server client, shared by every scene's CommonParent.
    /// </summary>
    public static SmartFoxClient Connection
    {
        get
        {
            if (connection == null)
            {
                connection = new SmartFoxClient();
            }
            return connection;
        }
    }

    public bool IsConnected
    {
        get { return hallClient.IsConnected(); }
    }

    /// <summary>
    /// 连接大厅服务器. The host goes through Common.GetHostByUrl.
    /// </summary>
    public void ConnectServer(string serverIP, int serverPort)
    {
        Common.Log("连接大厅服务器......" + serverIP + "___" + serverPort);
        hallClient.Connect(Common.GetHostByUrl(serverIP), serverPort);
    }

    public void DisConnectServer()
    {
        if (hallClient.IsConnected())
        {
            hallClient.Disconnect();
        }
    }

    /// <summary>
    /// Account login: the password is sent as DataParse.Encrypt (MD5), as in CommonParent.LoginIn.
    /// </summary>
    public void LoginIn(string zoneName, string userName, string userPwd)
    {
        hallClient.Login(zoneName, userName, DataParse.Encrypt(userPwd));
    }

    /// <summary>
    /// WeChat login: the credential is sent unchanged.
    /// </summary>
    public void LoginInWX(string zoneName, string userName, string userPwd)
    {
        hallClient.Login(zoneName, userName, userPwd);
    }

    public void Logout()
    {
        hallClient.Logout();
    }

    public void ProcessEventQueue()
    {
        hallClient.ProcessEventQueue();
    }

    /// <summary>
    /// Header-only message (20-byte NetMessageHead), base64, over the "sfsplatform" extension.
    /// </summary>
    public void SendData(int mainId, int assistantID)
    {
        byte[] data = DataParse.DataPackage<MessageStruct.NetMessageHead>(
            new MessageStruct.NetMessageHead()
            {
                uMessageSize = 20,
                bMainID = mainId,
                bAssistantID = assistantID
            });
        hallClient.SendXtMessage("sfsplatform", Convert.ToBase64String(data), null, "str");
    }

    /// <summary>
    /// 20-byte NetMessageHead (uMessageSize = 20 + body) followed by the packed body, base64, over
    /// the "sfsplatform" extension; the same framing as CommonParent.SendData.
    /// </summary>
    public void SendData<T>(T t, int mainId, int assistantID) where T : struct
    {
        byte[] body = DataParse.DataPackage<T>(t);
        byte[] head = DataParse.DataPackage<MessageStruct.NetMessageHead>(
            new MessageStruct.NetMessageHead()
            {
                uMessageSize = 20 + body.Length,
                bMainID = mainId,
                bAssistantID = assistantID
            });
        byte[] totalData = new byte[20 + body.Length];
        Array.Copy(head, 0, totalData, 0, 20);
        Array.Copy(body, 0, totalData, 20, body.Length);
        hallClient.SendXtMessage("sfsplatform", Convert.ToBase64String(totalData), null, "str");
    }

    /// <summary>
    /// 私聊: the account arrives as a char buffer; trailing NUL padding is trimmed.
    /// </summary>
    public void SendChatMessage(string message, char[] account)
    {
        MessageStruct.ChatMessage chat = new MessageStruct.ChatMessage();
        chat.loginname = new string(account).Trim('\0');
        chat.msg = message;
        SendData<MessageStruct.ChatMessage>(chat,
            (int)MessageID.MainID.MSG_MAIN_HALL,
            (int)MessageID.AssistantID.ASS_SEND_CHAT);
    }

    /// <summary>
    /// 房间喇叭: main ID 300, as in CommonParent.SendRoomSpeakerMsg.
    /// </summary>
    public void SendRoomSpeakerMsg(string message, string account)
    {
        MessageStruct.ChatMessage chat = new MessageStruct.ChatMessage();
        chat.loginname = account;
        chat.msg = message;
        SendData<MessageStruct.ChatMessage>(chat,
            300,
            (int)MessageID.AssistantID.MSG_CHAT);
    }
}
