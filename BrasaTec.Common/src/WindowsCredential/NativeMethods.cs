/*
 * Declares the native Windows calls used to encrypt data with DPAPI and to release what it
 * returns. CryptProtectData fills an output blob that the caller owns; the caller must then wipe
 * that buffer with ZeroMemory before freeing it with LocalFree, which is the order ProtectX keeps
 * in its finally block.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

namespace BrasaTec.Common.WindowsCredential
{
    /// <summary>
    /// Every import sets SetLastError, so after a failed call Marshal.GetLastWin32Error returns the
    /// code that ProtectX checks. The reliability contracts on the two kernel32 calls let them run
    /// as cleanup inside constrained regions.
    /// </summary>
    internal class NativeMethods
    {
        //------------------------------------------------------------------
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [DllImport("kernel32.dll", CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        internal static extern IntPtr LocalFree(IntPtr handle);
        //------------------------------------------------------------------


        //------------------------------------------------------------------
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [DllImport("kernel32.dll", EntryPoint = "RtlZeroMemory", CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
        internal static extern void ZeroMemory(IntPtr handle, uint length);
        //------------------------------------------------------------------


        //------------------------------------------------------------------
        [DllImport("crypt32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool CryptProtectData(
            [In]IntPtr pDataIn,
            [In]String szDataDescr,
            [In]IntPtr pOptionalEntropy,
            [In]IntPtr pvReserved,
            [In]IntPtr pPromptStruct,
            [In]uint dwFlags,
            [In, Out]IntPtr pDataBlob);
        //------------------------------------------------------------------

    }
}
