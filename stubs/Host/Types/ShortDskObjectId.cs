// Stand-in for the native host platform (which can't be had here): the host's short object id.
using System;
using System.Runtime.InteropServices;

namespace TorraVo
{
    /// <summary>A host object: its class id and instance number.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ShortDskObjectId
    {
        public UInt32 classNo;
        public UInt64 instId;
    }

    /// <summary>The host's handle of the thread or process that a call reaches.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DskHandle
    {
        public IntPtr handle;
    }
}
