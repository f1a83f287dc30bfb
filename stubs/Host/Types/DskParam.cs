// Stand-in for the native host platform (which can't be had here): its parameter cell, as the
// bridge compiles with it. A call's parameters are a ParamList cell whose body holds the cells.
using System;
using System.Runtime.InteropServices;

namespace TorraVo
{
    [StructLayout(LayoutKind.Sequential)]
    public struct DskParam
    {
        // Format codes.
        public const short Binary = 1;
        public const short Character = 2;
        public const short Object = 3;
        public const short Integer = 4;
        public const short Any = 5;
        public const short Boolean = 7;
        public const short Real = 8;
        public const short Decimal = 9;
        public const short Integer64 = 10;
        public const short Byte = 11;
        public const short ParamList = 12;
        public const short Timestamp = 18;
        public const short TimestampOffset = 19;
        public const short StringUtf8 = 51;

        public short format;
        /// <summary>Bytes of the body (Binary, Decimal, StringUtf8), cells of a ParamList, or a TimestampOffset's offset in minutes.</summary>
        public int length;
        /// <summary>Integer, Integer64, Byte, Character and Boolean values; Timestamp ticks.</summary>
        public long integer;
        public double real;
        public ShortDskObjectId oid;
        /// <summary>Unmanaged memory: UTF-8 text (StringUtf8, Decimal), bytes (Binary) or cells (ParamList).</summary>
        public IntPtr body;
    }
}
