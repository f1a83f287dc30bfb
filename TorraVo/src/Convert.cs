/*
 * Defines an exception type for conversion failures and part of Convert, which moves values
 * between .NET objects and host DskParam records. Each Convert captures the global object mapper
 * and an optional delegate that produces host instances.
 */
using System;
using System.Reflection.Emit;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace TorraVo
{
    public class DataConversionException : Exception
    {
        public DataConversionException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public DataConversionException(string message) : base(message)
        {
        }
    }

    public partial class Convert
    {
        /// <summary>
        /// Produces a ManagedShortOid for the given .NET object.
        /// </summary>
        public delegate ManagedShortOid CreateJomInstance(Object obj);

        private CreateJomInstance m_JomCreateDelegate;

        private Obj2Jom m_JomObjMappings;

        public Convert(CreateJomInstance jomCreateDelegate)
        {
            this.m_JomObjMappings = Global.GetGlobals().g_ObjectMapper;
            this.m_JomCreateDelegate = jomCreateDelegate;
        }

        unsafe public static void AddMapping(object obj, ShortDskObjectId* pOid)
        {
            // The wrapper copies the class and instance numbers and stamps the current thread. A
            // repeated object or oid replaces its earlier pair.
            ManagedShortOid msoid = new ManagedShortOid(pOid);
            Global.GetGlobals().g_ObjectMapper.Add(obj, msoid);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool ArrayToDskParam(object obj, DskParam* dp)
        {
            // Both short overloads pass false as the third argument, while GetBoxed calls the
            // three-argument forms with true.
            return this.ArrayToDskParam(obj, dp, false);
        }

        unsafe public int ToDskParam(object obj, DskParam* dp)
        {
            return this.ToDskParam(obj, dp, false);
        }

        private string JadeTypeString(short format)
        {
            // Names a DskParam format code for messages. A code not listed comes back as its
            // number in text, for example 42 gives "42".
            switch (format)
            {
                case DskParam.Object:
                    return "Object";
                case DskParam.Integer:
                    return "Integer";
                case DskParam.Any:
                    return "Any";
                case DskParam.Boolean:
                    return "Boolean";
                case DskParam.Timestamp:
                    return "Timestamp";
                case DskParam.StringUtf8:
                    return "StringUtf8";
            }
            return format.ToString();
        }
    }
}
