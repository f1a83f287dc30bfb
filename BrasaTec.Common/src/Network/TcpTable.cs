/*
 * Reads the system's table of IPv4 TCP connections, with the owning process id of each, into a
 * managed array. The property calls GetExtendedTcpTable twice: first with no buffer so that it
 * reports the size it needs, then with unmanaged memory of that size. The filled buffer holds the
 * entry count followed by fixed-size rows, which are marshalled one by one. A failing call yields
 * an empty array rather than an exception, and the buffer is freed on every path after allocation.
 */
using System;
using System.Runtime.InteropServices;
using BrasaTec.Common.Windows;

namespace BrasaTec.Common.Network
{
    public static class TcpTable
    {
        private const int IpV4 = 2;

        /// <summary>
        /// Each read makes the native calls again and builds a fresh array.
        /// </summary>
        public static NativeMethods.MibTcprowOwnerPid[] GetAllTcpConnections
        {
            get
            {
                // all existing TCP v4 connections
                NativeMethods.MibTcprowOwnerPid[] table;
                const int af_inet = IpV4;    // AF_INET is 2, the address family of IP v 4
                var buffSize = 0;

                // how much memory do we need?
                var ret = NativeMethods.GetExtendedTcpTable(
                    IntPtr.Zero,
                    ref buffSize,
                    true,
                    af_inet,
                    NativeMethods.TcpTableClass.TcpTableOwnerPidAll, 
                    0);

                // Only success or an insufficient-buffer result from the sizing call leaves
                // buffSize holding a usable size; any other code returns an empty array at once.
                switch (ret)
                {
                    case 0:     // zero if success
                    case 122:   // 122 insufficient buffer size
                        var tcpTablePtr = Marshal.AllocHGlobal(buffSize);
                        try
                        {
                            ret = NativeMethods.GetExtendedTcpTable(
                                tcpTablePtr,
                                ref buffSize,
                                true,
                                af_inet,
                                NativeMethods.TcpTableClass.TcpTableOwnerPidAll, 
                                0);

                            // If the second call also fails, break still runs the finally block
                            // before the empty array is returned.
                            if (ret != 0)
                            {
                                table = new NativeMethods.MibTcprowOwnerPid[0];
                                break;
                            }

                            var tab = (NativeMethods.MibTcptableOwnerPid)Marshal.PtrToStructure(
                                tcpTablePtr, 
                                typeof(NativeMethods.MibTcptableOwnerPid));

                            // Rows begin right after the count field, so the pointer skips the
                            // marshalled size of that field's type.
                            var rowPtr = (IntPtr)((long)tcpTablePtr + Marshal.SizeOf((object)tab.DwNumEntries));

                            table = new NativeMethods.MibTcprowOwnerPid[tab.DwNumEntries];

                            for (var i = 0; i < tab.DwNumEntries; i++)
                            {
                                var tcpRow = (NativeMethods.MibTcprowOwnerPid)Marshal.PtrToStructure(
                                    rowPtr, 
                                    typeof(NativeMethods.MibTcprowOwnerPid));
                                table[i] = tcpRow;
                                rowPtr = (IntPtr)((long)rowPtr + Marshal.SizeOf((object)tcpRow));   // next entry
                            }
                        }
                        finally
                        {
                            Marshal.FreeHGlobal(tcpTablePtr);   //free the allocated memory
                        }
                        break;
                    default:
                        return new NativeMethods.MibTcprowOwnerPid[0];
                }

                return table;
            }
        }
    }
}
