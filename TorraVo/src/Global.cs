/*
 * Holds process-wide state shared by the proxies: a singleton Global with id-to-proxy maps for
 * plain objects and for controls, plus the object-to-oid mapper. Static helpers pass proxy
 * callbacks to the host entry and write log lines. CallBackGui uses the control map to find the
 * thread that must run a control's callback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace TorraVo
{
    public class ObjectProxyMap : Dictionary<Int32, CDotNetObject>
    {
        /// <summary>
        /// Static, so every ObjectProxyMap shares this one lock; ControlProxyMap has its own.
        /// </summary>
        private static readonly Object syncObject = new Object();

        /// <summary>
        /// Declared with new, so the lock applies only to calls made through an ObjectProxyMap
        /// reference, and TryGetValue and the indexer take no lock. A duplicate key throws
        /// ArgumentException once finally has released the lock.
        /// </summary>
        new public void Add(Int32 key, CDotNetObject value)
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
            try
            {
                Monitor.Enter(syncObject);
                return base.Remove(key);
            }
            finally
            {
                Monitor.Exit(syncObject);
            }
        }
    }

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
            try
            {
                Monitor.Enter(syncObject);
                return base.Remove(key);
            }
            finally
            {
                Monitor.Exit(syncObject);
            }
        }
    }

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
        /// Static initializers run before any static member is first used, so GetGlobals never sees
        /// null even though this field is declared after it.
        /// </summary>
        private static readonly Global m_oneAndOnly = new Global();

        public static object syncObject = new object();

        /// <summary>
        /// Hands a proxy's callback to the host's entry; -1 when no host is attached.
        /// </summary>
        unsafe public static int CallBack(int id, int command, DskParam* pParam, DskParam* pReturn, string name, ShortDskObjectId* pOid)
        {
            // Read once into a local, so the null check and the call use the same delegate even if
            // DskHost.Entry changes in between.
            DskHost.CallBackEntry entry = DskHost.Entry;
            if (entry == null)
            {
                return -1;
            }
            return entry(id, command, pParam, pReturn, name, pOid);
        }

        /// <summary>
        /// A control's callback, delivered on the thread that owns the hosted control; from any
        /// other thread the call is marshalled there and waited for.
        /// </summary>
        unsafe public static int CallBackGui(int id, int command, DskParam* pParam, DskParam* pReturn, string name, ShortDskObjectId* pOid)
        {
            CDotNetControl proxy;
            // An unknown id leaves proxy null, and ?. turns that into a direct call.
            GetGlobals().g_ControlId2Proxy.TryGetValue(id, out proxy);
            Control control = proxy?.GetHostedControl();
            if (control == null || !control.InvokeRequired)
            {
                return CallBack(id, command, pParam, pReturn, name, pOid);
            }
            // The pointers cross into the delegate as IntPtr and are cast back inside it.
            // Control.Invoke blocks this thread until the delegate has run and returns its boxed
            // int.
            IntPtr param = (IntPtr) pParam, ret = (IntPtr) pReturn, oid = (IntPtr) pOid;
            return (int) control.Invoke(new Func<int>(() =>
                CallBack(id, command, (DskParam*) param, (DskParam*) ret, name, (ShortDskObjectId*) oid)));
        }

        public static void Log(string message)
        {
            // Writes to the Trace listeners with a fixed prefix, so where the line appears depends
            // on the configured listeners.
            Trace.WriteLine("TorraVo: " + message);
        }
    }
}
