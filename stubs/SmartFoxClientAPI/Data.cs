// Stand-in for the SmartFox 1.x client data classes SmartFoxClientAPI.Data.Room and
// SmartFoxClientAPI.Data.User, holding what the stand-in server sends about rooms and users.
using System.Collections;

namespace SmartFoxClientAPI.Data
{
    public class Room
    {
        internal int id;
        internal string name;

        internal Room(int id, string name)
        {
            this.id = id;
            this.name = name;
        }
    }

    public class User
    {
        internal int id;
        internal string name;
        internal Hashtable variables = new Hashtable();

        internal User(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public object GetVariable(string varName)
        {
            return variables[varName];
        }
    }
}
