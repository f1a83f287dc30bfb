using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace TorraVo
{
    /// <summary>
    /// Proxy-id to proxy map; only Add and Remove take the lock, and reads through the inherited
    /// members do not.
    /// </summary>
    public class ObjectProxyMap : Dictionary<Int32, CDotNetObject>
    {
        /// <summary>
        /// Static, so every instance of this map shares a single lock.
        /// </summary>
        private static readonly Object syncObject = new Object();

        new public void Add(Int32 key, CDotNetObject value)
        {
            try
            {
                Monitor.Enter(syncObject);
                // A duplicate id throws ArgumentException; the lock is still released in finally.
                base.Add(key, value);
            }
            finally
            {
                Monitor.Exit(syncObject);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        new public Boolean Remove(Int32 key)
        {
            Byte ret;
            try
            {
                Monitor.Enter(syncObject);
                // Returns false when the id is not present.
                ret = (Byte) (base.Remove(key) ? 1 : 0);
            }
            finally
            {
                Monitor.Exit(syncObject);
            }
            return ret != 0;
        }
    }

    /// <summary>
    /// Same locking as ObjectProxyMap, for control proxies; it has its own lock, separate from the
    /// object map's.
    /// </summary>
    public class ControlProxyMap : Dictionary<Int32, CDotNetControl>
    {
        private static readonly Object syncObject = new Object();

        new public void Add(Int32 key, CDotNetControl value)
        {
            try
            {
                Monitor.Enter(syncObject);
                base.Add(key, value);
            }
            finally
            {
                Monitor.Exit(syncObject);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        new public Boolean Remove(Int32 key)
        {
            Byte ret;
            try
            {
                Monitor.Enter(syncObject);
                ret = (Byte)(base.Remove(key) ? 1 : 0);
            }
            finally
            {
                Monitor.Exit(syncObject);
            }
            return ret != 0;
        }
    }

    /// <summary>
    /// Process-wide singleton holding the proxy maps and the object-to-oid mapper.
    /// </summary>
    public class Global
    {
        public readonly ObjectProxyMap g_Id2Proxy = new ObjectProxyMap();

        public readonly ControlProxyMap g_ControlId2Proxy = new ControlProxyMap();

        // Mappings from oid to proxy object.
        public readonly Obj2Jom g_ObjectMapper = new Obj2Jom();

        private Global() {}

        public static Global GetGlobals()
        {
            return m_oneAndOnly;
        }

        /// <summary>
        /// Built in a static initializer, so every caller of GetGlobals gets the same instance.
        /// </summary>
        private static readonly Global m_oneAndOnly = new Global();

        public static object syncObject = new object();
    }
}
