namespace TorraVo
{
    using System;
    using System.Threading;

    internal static class CurrentThread
    {
        /// <summary>
        /// The current thread's id: what Root records as a proxy's creating thread and what the
        /// event path compares with it.
        /// </summary>
        internal static UInt32 GetId()
        {
            return (UInt32) Thread.CurrentThread.ManagedThreadId;
        }
    }
}
