// Stand-in for the native host platform (which can't be had here): the entry that the bridge's
// callbacks reach. The host sets Entry when it loads the bridge.
namespace TorraVo
{
    public static unsafe class DskHost
    {
        // Callback commands.
        /// <summary>An event, under the handler name; pParam holds the event's arguments.</summary>
        public const int Event = 1;
        /// <summary>Make a host instance for a .NET object; the new oid comes back in pReturn.</summary>
        public const int CreateInstance = 2;
        /// <summary>An error: pParam holds the code, the message and the item.</summary>
        public const int Error = 3;
        /// <summary>Call EventHandler.ThreadJump on the host's thread; pParam holds the GCHandle of the event's data.</summary>
        public const int ThreadJump = 4;

        public delegate int CallBackEntry(int id, int command, DskParam* pParam, DskParam* pReturn, string name, ShortDskObjectId* pOid);

        public static CallBackEntry Entry;
    }
}
