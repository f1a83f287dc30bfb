/*
 * Managed copy of a host object id: the class number and instance number, plus the managed id of
 * the thread that created it.
 */
using System;
using System.Runtime.InteropServices;

namespace TorraVo
{
    public struct ManagedShortOid
    {
        private UInt32 m_class;
        private UInt64 m_inst;
        /// <summary>
        /// CopyTo does not write this and IsNullOid does not read it, but default struct equality
        /// compares it. As a Dictionary key in Obj2Jom, the same class and instance created on two
        /// threads are therefore distinct keys.
        /// </summary>
        private Int32 m_thread;

        public static ManagedShortOid NullOid()
        {
            return new ManagedShortOid(0u, 0ul);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean IsNullOid()
        {
            return m_class == 0u && m_inst == 0ul;
        }

        unsafe public ManagedShortOid(UInt32 classId, UInt64 instNo)
        {
            m_class = classId;
            m_inst = instNo;
            m_thread = System.Threading.Thread.CurrentThread.ManagedThreadId;
        }

        unsafe public ManagedShortOid(ShortDskObjectId* pOid)
            : this(pOid->classNo, pOid->instId)
        {
        }

        /// <summary>
        /// Writes the class id and instance number into the host's oid.
        /// </summary>
        unsafe public void CopyTo(ShortDskObjectId* pOid)
        {
            pOid->classNo = m_class;
            pOid->instId = m_inst;
        }
    }
}
