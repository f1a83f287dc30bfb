using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Text;

namespace BrasaTec.Common.WindowsCredential
{
    /// <summary>
    /// Encrypts with DPAPI for the current Windows user. Failures either come back as null or
    /// propagate as exceptions, depending on the method.
    /// </summary>
    internal class Password51
    {
        /// <summary>
        /// Uses the builtin Windows DPAPI for encryption, which makes the key
        /// bound to the windows login credentials. We don't actually need any
        /// additional entropy, such as the binary decription of the executing
        /// assembly.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        //======================================================================
        internal static byte[] Protect(byte[] data)
        //======================================================================
        {
            try
            {
                // Stores "psw" as the blob description and uses no entropy. Only a
                // CryptographicException becomes null; a null argument still throws
                // ArgumentNullException.
                return Password51.ProtectX(data, "psw", null, DataProtectionScope.CurrentUser);
            }
            catch (CryptographicException e)
            {
                System.Console.WriteLine("Data was not encrypted. An error occurred.");
                System.Console.WriteLine(e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Decrypt bytes. Which are expected to have been encrypted using
        /// the Windows builtin DPAPI API, and will have access only for
        /// the current user.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        //======================================================================
        internal static byte[] Unprotect(byte[] data)
        //======================================================================
        {
            try
            {
                // Decrypt the data using DataProtectionScope.CurrentUser.  
                return ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser);
            }
            catch (CryptographicException)
            {
                // A blob from another user or account, or a damaged blob, also ends up here, so
                // callers cannot tell why decryption failed.
                return null;
            }
        }

        /// <summary>
        /// Convert and format a byte array into a hex string. Eg: {1, 15, 62} becomes "010f3e".
        /// </summary>
        /// <param name="ba"></param>
        /// <returns></returns>
        //======================================================================
        internal static string ByteArrayToString(byte[] ba)
        //======================================================================
        {
            // Each byte gives two lowercase digits, so the capacity is exact. For example, 255
            // becomes "ff". A null array throws here.
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }


        /// <summary>
        /// Encrypt data using the builtin Windows DPAPI, optionally adding additional
        /// entropy if desired.
        /// </summary>
        /// <param name="userData"></param>
        /// <param name="dataDescr"></param>
        /// <param name="optionalEntropy"></param>
        /// <param name="scope"></param>
        /// <returns></returns>
        //======================================================================
        [System.Security.SecuritySafeCritical]
        public static unsafe byte[] ProtectX(byte[] userData, string dataDescr, byte[] optionalEntropy, DataProtectionScope scope)
        //======================================================================
        {
            if (userData == null)
                throw new System.ArgumentNullException("userData");

            // The Win32Windows family (Windows 9x) has no DPAPI, so it is rejected before anything
            // is pinned.
            if (System.Environment.OSVersion.Platform == System.PlatformID.Win32Windows)
                throw new System.NotSupportedException("NotSupported_PlatformRequiresNT");

            GCHandle userDataH = new GCHandle();
            GCHandle optionalEntropyH = new GCHandle();
            CRYPTOAPI_BLOB outBlob = new CRYPTOAPI_BLOB();

            // Marks the try so the finally runs as a constrained region, and the pinned handles
            // and native buffer are still released under out-of-memory or thread aborts.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // Pinning stops the GC from moving the array while native code reads from its
                // address.
                userDataH = GCHandle.Alloc(userData, GCHandleType.Pinned);
                CRYPTOAPI_BLOB userDataBlobH = new CRYPTOAPI_BLOB() { cbData = ((uint)userData.Length), pbData = userDataH.AddrOfPinnedObject() };

                // With no entropy, a zero-length blob with a null pointer is passed instead of a
                // null blob pointer.
                CRYPTOAPI_BLOB optEBlobH = new CRYPTOAPI_BLOB();
                if (optionalEntropy != null)
                {
                    optionalEntropyH = GCHandle.Alloc(optionalEntropy, GCHandleType.Pinned);
                    optEBlobH.cbData = ((uint)optionalEntropy.Length);
                    optEBlobH.pbData = optionalEntropyH.AddrOfPinnedObject();
                }

                uint dwFlags = 0x1;  // CRYPTPROTECT_UI_FORBIDDEN

                // 0x4 (CRYPTPROTECT_LOCAL_MACHINE) lets any user on this machine decrypt, not only
                // the caller.
                if (scope == DataProtectionScope.LocalMachine)
                    dwFlags |= 0x4;

                // Taking the address of these struct locals needs no fixed block because they live
                // on the stack.
                bool fResult = CryptProtectData(
                    new System.IntPtr(&userDataBlobH),
                    dataDescr,
                    new System.IntPtr(&optEBlobH),
                    IntPtr.Zero,   // null
                    IntPtr.Zero,   // null
                    dwFlags,
                    new System.IntPtr(&outBlob)
                );

                if (!fResult)
                {
                    // Must be read right after the call, before any other interop call overwrites
                    // the last error.
                    int hr = System.Runtime.InteropServices.Marshal.GetLastWin32Error();

                    if (Password51.ErrorMayBeCausedByUnloadedProfile(hr))
                        throw new CryptographicException("Cryptography_DpApi_ProfileMayNotBeLoaded");    // Environment.GetResourceString

                    throw new CryptographicException(hr);   // Marshal.ThrowExceptionForHR
                }

                // A success with no output buffer is treated as an allocation failure.
                if (outBlob.pbData == IntPtr.Zero)
                    throw new OutOfMemoryException();

                byte[] outBytes = new byte[(int)outBlob.cbData];
                // Copy into managed memory before the finally wipes and frees the native buffer.
                Marshal.Copy(outBlob.pbData, outBytes, 0, outBytes.Length);
                return outBytes;
            }
            catch (System.EntryPointNotFoundException)
            {
                // If we're pre-Windows 2000, these APIs aren't supported.
                throw new System.NotSupportedException("NotSupported_PlatformRequiresNT");
            }
            finally
            {
                if (userDataH.IsAllocated) userDataH.Free();
                if (optionalEntropyH.IsAllocated) optionalEntropyH.Free();

                // DPAPI allocates the output, so it is freed here with LocalFree after zeroing.
                // Freeing happens only when a buffer was actually returned.
                if (outBlob.pbData != IntPtr.Zero)
                {
                    NativeMethods.ZeroMemory(outBlob.pbData, outBlob.cbData);
                    NativeMethods.LocalFree(outBlob.pbData);
                }
            }
        }


        /// <summary>
        /// If the user has an invalid or missing roaming profile on the network, then specifying
        /// certain parameters during DPAPI encryption can cause profile storage failures. A
        /// file-not-found error, either as HRESULT 0x80070002 or as Win32 code 2, is taken
        /// as a sign of this.
        /// </summary>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        //======================================================================
        internal static bool ErrorMayBeCausedByUnloadedProfile(int errorCode)
        //======================================================================
        {
            return
                errorCode == unchecked((int)0x80070002) || // HRESULT_FROM_WIN32(ERROR_FILE_NOT_FOUND)
                errorCode == 2;      // ERROR_FILE_NOT_FOUND
        }


        //----------------------------------------------------------------------
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct CRYPTOAPI_BLOB
        //----------------------------------------------------------------------
        {
            /// <summary>
            /// The field order must mirror the native DATA_BLOB (length, then pointer), because the
            /// struct is passed by address.
            /// </summary>
            internal uint cbData;
            internal IntPtr pbData;
        }


        //======================================================================
        [SecurityCritical]
        internal static bool CryptProtectData(
            //======================================================================
            [In]IntPtr pDataIn,
            [In]string szDataDescr,
            [In]IntPtr pOptionalEntropy,
            [In]IntPtr pvReserved,
            [In]IntPtr pPromptStruct,
            [In]uint dwFlags,
            [In, Out]IntPtr pDataBlob)
        {
            // Code-access demand on the callers before the native call. It throws a
            // SecurityException if ProtectData is not granted.
            new DataProtectionPermission(DataProtectionPermissionFlags.ProtectData).Demand();
            return NativeMethods.CryptProtectData(pDataIn, szDataDescr, pOptionalEntropy, pvReserved, pPromptStruct, dwFlags, pDataBlob);
        }


    }  // End-class
}  // End-Namespace
