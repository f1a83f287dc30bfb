/*
 * Declares iphlpapi's GetExtendedTcpTable and the IPv4 owner-pid table that it fills in a buffer
 * the caller supplies.
 */
using System;
using System.Runtime.InteropServices;

namespace BrasaTec.Common.Windows
{
    /// <summary>
    /// iphlpapi's GetExtendedTcpTable and its IPv4 owner-pid table, in Windows' layout. Addresses
    /// and ports are in network byte order, as Windows gives them.
    /// </summary>
    public static class NativeMethods
    {
        /// <summary>
        /// Members take the values 0 to 8 by position, so reordering them changes which table is
        /// requested.
        /// </summary>
        public enum TcpTableClass
        {
            TcpTableBasicListener,
            TcpTableBasicConnections,
            TcpTableBasicAll,
            TcpTableOwnerPidListener,
            TcpTableOwnerPidConnections,
            TcpTableOwnerPidAll,
            TcpTableOwnerModuleListener,
            TcpTableOwnerModuleConnections,
            TcpTableOwnerModuleAll
        }

        /// <summary>
        /// Six 32-bit fields make each row 24 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MibTcprowOwnerPid
        {
            public uint DwState;
            public uint DwLocalAddr;
            public uint DwLocalPort;
            public uint DwRemoteAddr;
            public uint DwRemotePort;
            public uint DwOwningPid;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MibTcptableOwnerPid
        {
            public uint DwNumEntries;
            /// <summary>
            /// With SizeConst = 1, only the first row is marshalled. Later rows follow it in the
            /// buffer in 24-byte steps after the 4-byte count.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public MibTcprowOwnerPid[] Table;
        }

        /// <summary>
        /// dwOutBufLen is passed by ref so that the required size can come back when the buffer is
        /// too small.
        /// </summary>
        [DllImport("iphlpapi.dll", SetLastError = true)]
        internal static extern uint GetExtendedTcpTable(IntPtr pTcpTable, ref int dwOutBufLen, bool sort, int ipVersion, TcpTableClass tblClass, uint reserved);
    }
}
