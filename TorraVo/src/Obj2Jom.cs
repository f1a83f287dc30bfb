/*
 * Two-way map between .NET objects and host oids, keyed on the object's IUnknown pointer from
 * Marshal.GetIUnknownForObject. Add keeps the reference it takes for the key, and the Remove
 * methods release it. Get(object) releases its own lookup reference before it returns. Both
 * dictionaries change only under one static lock, so they stay paired across threads.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace TorraVo
{

    public class Obj2Jom
    {
        // Locking: OidColl and ObjColl share one lock, i.e. syncObject.
        private readonly Dictionary<ManagedShortOid, IntPtr> OidColl = new Dictionary<ManagedShortOid, IntPtr>();
        private readonly Dictionary<IntPtr, ManagedShortOid> ObjColl = new Dictionary<IntPtr, ManagedShortOid>();
        /// <summary>
        /// Static, so one lock covers every Obj2Jom instance.
        /// </summary>
        private static readonly object syncObject = new object();

        public Obj2Jom()
        {
        }

        public void Add(object obj, ManagedShortOid oid)
        {
            try
            {
                Monitor.Enter(Obj2Jom.syncObject);
                // The same object yields the same pointer each time, so it serves as an identity
                // key. The reference added here stays with the stored entry.
                IntPtr hashcode = Marshal.GetIUnknownForObject(obj);
                // Add both ways, i.e. object to JOM Oid and JOM Oid to object.
                try
                {
                    ObjColl.Add(hashcode, oid);
                }
                catch (ArgumentException)
                {
                    // An object that is already mapped is re-paired with the new oid.
                    ObjColl.Remove(hashcode);
                    ObjColl.Add(hashcode, oid);
                }
                try
                {
                    OidColl.Add(oid, hashcode);
                }
                catch (ArgumentException)
                {
                    // Monitor is reentrant, so Remove can take the lock again here. It drops the
                    // oid's old pair before the new one is added.
                    this.Remove(oid);
                    OidColl.Add(oid, hashcode);
                }
            }
            finally
            {
                Monitor.Exit(Obj2Jom.syncObject);
            }
        }

        public ManagedShortOid Get(object obj)
        {
            // Null and unmapped objects both yield class 0 and instance 0, which IsNullOid reports
            // as null.
            ManagedShortOid result = new ManagedShortOid(0u, 0ul);
            if (obj == null)
            {
                return result;
            }
            IntPtr hashcode = Marshal.GetIUnknownForObject(obj);
            try
            {
                Monitor.Enter(Obj2Jom.syncObject);
                ObjColl.TryGetValue(hashcode, out result);
            }
            finally
            {
                Monitor.Exit(Obj2Jom.syncObject);
            }
            // Releases the reference that GetIUnknownForObject took for this lookup only.
            Marshal.Release(hashcode);
            return result;
        }

        public object Get(ManagedShortOid oid)
        {
            if (oid.IsNullOid())
            {
                return null;
            }
            object result = null;
            IntPtr hashcode = IntPtr.Zero;
            try
            {
                Monitor.Enter(Obj2Jom.syncObject);
                // The oid must equal the stored key in every field, including the creating thread
                // id.
                OidColl.TryGetValue(oid, out hashcode);
            }
            finally
            {
                Monitor.Exit(Obj2Jom.syncObject);
            }
            if (hashcode != IntPtr.Zero)
            {
                // Returns the managed object the pointer was made from. A miss leaves hashcode
                // zero and the result null.
                result = Marshal.GetObjectForIUnknown(hashcode);
            }
            return result;
        }

        public void Remove(ManagedShortOid oid)
        {
            if (!oid.IsNullOid())
            {
                try
                {
                    Monitor.Enter(Obj2Jom.syncObject);
                    IntPtr hashcode = IntPtr.Zero;
                    // Both entries and the stored reference are removed together; an unknown oid
                    // changes nothing.
                    OidColl.TryGetValue(oid, out hashcode);
                    OidColl.Remove(oid);
                    if (hashcode != IntPtr.Zero)
                    {
                        ObjColl.Remove(hashcode);
                        Marshal.Release(hashcode);
                    }
                }
                finally
                {
                    Monitor.Exit(Obj2Jom.syncObject);
                }
            }
        }

        public void Remove(object obj)
        {
            if (obj != null)
            {
                try
                {
                    Monitor.Enter(Obj2Jom.syncObject);
                    IntPtr hashcode = Marshal.GetIUnknownForObject(obj);
                    bool mapped = ObjColl.TryGetValue(hashcode, out ManagedShortOid oid);
                    ObjColl.Remove(hashcode);
                    // This release balances the lookup just above.
                    Marshal.Release(hashcode);
                    // Only a mapped object holds the reference taken in Add.
                    if (mapped)
                    {
                        Marshal.Release(hashcode);
                        OidColl.Remove(oid);
                    }
                }
                finally
                {
                    Monitor.Exit(Obj2Jom.syncObject);
                }
            }
        }
    }
}
