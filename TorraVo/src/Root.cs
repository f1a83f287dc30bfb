namespace TorraVo
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Base for proxies; records the creating thread from CurrentThread.GetId so callbacks can tell where
    /// the proxy was made.
    /// </summary>
    public abstract class Root
    {
        private UInt32 m_threadId;

        // Methods
        public Root()
        {
            this.m_threadId = CurrentThread.GetId();
        }

        unsafe public abstract Int32 CallBack(Int32 command, DskParam* pParam, DskParam* pRetn, String name, ShortDskObjectId* pOid);
        
        public UInt32 GetCreatingThread()
        {
            return this.m_threadId;
        }
    }
}
