/*
 * Holds one string in both managed and ANSI native form. Built from a native pointer, it borrows
 * that memory and allocates nothing. Built from a managed string, it allocates an ANSI copy with
 * CoTaskMem, which lives until Dispose.
 */
using System.Runtime.InteropServices;
using System;

namespace TorraVo
{
    public class StringConverter : IDisposable
    {
        private IntPtr globalHeap;

        private IntPtr ptrStr;

        private string sysStr;

        unsafe public StringConverter(sbyte* pStr)
        {
            this.ptrStr = (IntPtr) pStr;
            this.sysStr = Marshal.PtrToStringAnsi(this.ptrStr);
        }

        public StringConverter(string str)
        {
            this.sysStr = str;
            this.globalHeap = Marshal.StringToCoTaskMemAnsi(str);
            this.ptrStr = this.globalHeap;
        }

        unsafe public static string CharacterToString(sbyte* pInStr)
        {
            return Marshal.PtrToStringAnsi((IntPtr) pInStr);
        }

        private void FreeString()
        {
            Marshal.FreeCoTaskMem(this.globalHeap);
        }

        /// <summary>
        /// For the managed-string constructor, this pointer is valid only until Dispose.
        /// </summary>
        unsafe public sbyte* AsCharacter()
        {
            return (sbyte*) this.ptrStr;
        }

        public string AsString()
        {
            return this.sysStr;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
        {
            if (disposing)
            {
                // For the pointer constructor globalHeap stays zero, and FreeCoTaskMem ignores a
                // zero pointer.
                Marshal.FreeCoTaskMem(this.globalHeap);
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
