// Stand-in for the SmartFox 1.x client SFSEvent: static handler fields the game assigns. The
// SmartFoxClient stand-in raises them from ProcessEventQueue() on the caller's thread.
using System.Collections;
using SmartFoxClientAPI.Data;

namespace SmartFoxClientAPI
{
    public class SFSEvent
    {
        public delegate void OnConnectionDelegate(bool success, string error);
        public delegate void OnConnectionLostDelegate();
        public delegate void OnDebugMessageDelegate(string message);
        public delegate void OnExtensionResponseDelegate(object dataObj, string type);
        public delegate void OnJoinRoomDelegate(Room room);
        public delegate void OnLoginDelegate(bool success, string name, string error);
        public delegate void OnLogoutDelegate();
        public delegate void OnPublicMessageDelegate(string message, User sender, int roomId);
        public delegate void OnRoomListUpdateDelegate(Hashtable roomList);
        public delegate void OnUserCountChangeDelegate(Room room);

        public static OnConnectionDelegate onConnection;
        public static OnConnectionLostDelegate onConnectionLost;
        public static OnDebugMessageDelegate onDebugMessage;
        public static OnExtensionResponseDelegate onExtensionResponse;
        public static OnJoinRoomDelegate onJoinRoom;
        public static OnLoginDelegate onLogin;
        public static OnLogoutDelegate onLogout;
        public static OnPublicMessageDelegate onPublicMessage;
        public static OnRoomListUpdateDelegate onRoomListUpdate;
        public static OnUserCountChangeDelegate onUserCountChange;
    }
}
