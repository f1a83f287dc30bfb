/*
 * Converts values between .NET and the host's DskParam cells, which carry calls, arguments and
 * results across the bridge. ToDskParam picks the cell format from the object's runtime type.
 * FromDskParam reads a cell into a loose .NET value, which ChangeType then fits to the requested
 * type. Objects that are not plain values travel as host oids through m_JomObjMappings, which both
 * directions share, so a mapping added on the way out is what resolves the oid on the way in.
 * Text, decimals and bytes live in an HGlobal body with a byte length, which SetBytes writes and
 * GetBytes reads.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace TorraVo
{
    public partial class Convert
    {
        /// <summary>
        /// Writes a .NET value into a host cell. Primitives, string, DateTime, decimal,
        /// DateTimeOffset and byte[] go as values and null as Any; any other object goes as the
        /// host oid it is mapped to, a new one from the CreateJomInstance delegate when it has
        /// none. With valueOnly such an object is refused. Text and bytes are put in unmanaged
        /// memory that the host owns from then on.
        /// </summary>
        unsafe public int ToDskParam(object obj, DskParam* dp, bool valueOnly)
        {
            *dp = default(DskParam);
            // The cell was cleared just above, so only the fields a case sets carry meaning; any
            // body the cell held before is overwritten without being freed, so a caller reusing a
            // cell must release it first.
            switch (obj)
            {
                case null:
                    dp->format = DskParam.Any;
                    return 0;
                case bool value:
                    dp->format = DskParam.Boolean;
                    dp->integer = value ? 1 : 0;
                    return 0;
                case char value:
                    dp->format = DskParam.Character;
                    // The UTF-16 code unit goes in integer, for example 'A' as 65, and
                    // FromDskParam casts it back to char.
                    dp->integer = value;
                    return 0;
                case byte value:
                    dp->format = DskParam.Byte;
                    dp->integer = value;
                    return 0;
                // sbyte, short, ushort and int all fit in 32 bits and go as Integer; uint can
                // reach 4294967295, so it goes with long and ulong as Integer64.
                case sbyte _:
                case short _:
                case ushort _:
                case int _:
                    dp->format = DskParam.Integer;
                    dp->integer = System.Convert.ToInt64(obj);
                    return 0;
                case uint _:
                case long _:
                case ulong _:
                    dp->format = DskParam.Integer64;
                    // A ulong above long.MaxValue makes Convert.ToInt64 throw OverflowException,
                    // which reaches the caller as it is, not as a DataConversionException.
                    dp->integer = System.Convert.ToInt64(obj);
                    return 0;
                case IntPtr value:
                    dp->format = DskParam.Integer64;
                    // An IntPtr goes as its 64-bit value on a 32-bit process as well as a 64-bit
                    // one.
                    dp->integer = value.ToInt64();
                    return 0;
                case float _:
                case double _:
                    dp->format = DskParam.Real;
                    dp->real = System.Convert.ToDouble(obj);
                    return 0;
                case decimal value:
                    dp->format = DskParam.Decimal;
                    // Decimal goes as invariant text, for example 1234.5m as "1234.5", so the
                    // separator never depends on the thread's culture, and FromDskParam parses it
                    // with the same culture.
                    SetText(dp, value.ToString(CultureInfo.InvariantCulture));
                    return 0;
                case string value:
                    dp->format = DskParam.StringUtf8;
                    SetText(dp, value);
                    return 0;
                case DateTime value:
                    dp->format = DskParam.Timestamp;
                    // Only the ticks are stored and not the Kind, so FromDskParam gives back a
                    // DateTime whose Kind is Unspecified.
                    dp->integer = value.Ticks;
                    return 0;
                case DateTimeOffset value:
                    dp->format = DskParam.TimestampOffset;
                    // integer holds the ticks of the local clock time and length the offset in
                    // minutes; for example 10:00 at +05:30 gives the ticks of 10:00 and 330, and
                    // offsets are whole minutes, so the int cast drops nothing.
                    dp->integer = value.Ticks;
                    dp->length = (int) value.Offset.TotalMinutes;
                    return 0;
            }
            // This check comes before valueOnly, so a byte[] is accepted even where other objects
            // are refused.
            if (this.ArrayToDskParam(obj, dp, valueOnly))
            {
                return 0;
            }
            if (valueOnly)
            {
                throw new DataConversionException(string.Format("A {0} is not a value the host reads as it is.", obj.GetType()));
            }

            // Get yields a null oid for an object without a mapping; a new oid from the delegate
            // is recorded with Add in the same mappings that FromDskParam reads.
            ManagedShortOid oid = this.m_JomObjMappings.Get(obj);
            if (oid.IsNullOid())
            {
                if (this.m_JomCreateDelegate == null)
                {
                    throw new DataConversionException(string.Format("No host instance for a {0}.", obj.GetType()));
                }
                oid = this.m_JomCreateDelegate(obj);
                this.m_JomObjMappings.Add(obj, oid);
            }
            dp->format = DskParam.Object;
            oid.CopyTo(&dp->oid);
            return 0;
        }

        /// <summary>
        /// Writes a byte array as a Binary cell; false for any other object, which is left to the
        /// caller.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool ArrayToDskParam(object obj, DskParam* dp, bool valueOnly)
        {
            byte[] bytes = obj as byte[];
            if (bytes == null)
            {
                return false;
            }
            *dp = default(DskParam);
            dp->format = DskParam.Binary;
            SetBytes(dp, bytes);
            return true;
        }

        /// <summary>
        /// Reads a host cell as a value of the given .NET type: numbers, text, timestamps, bytes,
        /// enums by name or number, and host oids as the objects mapped to them.
        /// </summary>
        unsafe public object FromDskParam(DskParam* dp, Type type)
        {
            object value;
            // Each case builds the value its format plainly means, and ChangeType at the end does
            // any further conversion, so for example a Byte cell asked for as int comes out as an
            // int.
            switch (dp->format)
            {
                case DskParam.Any:
                    value = null;
                    break;
                case DskParam.Object:
                    ManagedShortOid oid = new ManagedShortOid(&dp->oid);
                    value = this.m_JomObjMappings.Get(oid);
                    // A null oid is a legitimate null reference and gives null; a non-null oid
                    // with no mapping has no .NET object to return, so it throws.
                    if (value == null && !oid.IsNullOid())
                    {
                        throw new DataConversionException("The host object is not mapped to a .NET object.");
                    }
                    break;
                case DskParam.Boolean:
                    // Any non-zero integer reads as true, which covers the 1 or 0 that ToDskParam
                    // writes.
                    value = dp->integer != 0;
                    break;
                case DskParam.Character:
                    value = (char) dp->integer;
                    break;
                case DskParam.Byte:
                    value = (byte) dp->integer;
                    break;
                case DskParam.Integer:
                    // Integer cells are read as int, so a value beyond int range must arrive as
                    // Integer64 to keep all its bits.
                    value = (int) dp->integer;
                    break;
                case DskParam.Integer64:
                    value = dp->integer;
                    break;
                case DskParam.Real:
                    value = dp->real;
                    break;
                case DskParam.Decimal:
                    value = decimal.Parse(GetText(dp), CultureInfo.InvariantCulture);
                    break;
                case DskParam.StringUtf8:
                    value = GetText(dp);
                    break;
                case DskParam.Timestamp:
                    value = new DateTime(dp->integer);
                    break;
                case DskParam.TimestampOffset:
                    value = new DateTimeOffset(dp->integer, TimeSpan.FromMinutes(dp->length));
                    break;
                case DskParam.Binary:
                    value = GetBytes(dp);
                    break;
                default:
                    // Formats with no case here, such as ParamList, are refused, and the message
                    // names the format through JadeTypeString.
                    throw new DataConversionException(string.Format("The {0} cell is not a value .NET takes.", this.JadeTypeString(dp->format)));
            }
            return this.ChangeType(value, type, dp->format);
        }

        /// <summary>
        /// Converts a value read from a host cell of the given format to the .NET type.
        /// </summary>
        internal object ChangeType(object value, Type type, short format)
        {
            // target strips Nullable, so int? and int convert alike, while type still tells
            // whether null is allowed.
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null)
            {
                // Null is refused only for a plain value type: an Any cell asked for as int
                // throws, while asked for as int? or string it gives null.
                if (type.IsValueType && target == type)
                {
                    throw new DataConversionException(string.Format("No value for a {0}.", type));
                }
                return null;
            }
            // A value that is already of the requested type, or of a subclass or implementation of
            // it, is returned unconverted.
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            try
            {
                if (target.IsEnum)
                {
                    string name = value as string;
                    // Text is parsed by name, ignoring case, and numbers go through Enum.ToObject,
                    // so "lower" or an Integer 2 asked for as DNEnumPaperSourceKind both give
                    // Lower; an unknown name throws ArgumentException, which is wrapped below.
                    return name != null ? Enum.Parse(target, name, true) : Enum.ToObject(target, value);
                }
                // Both sides must be IConvertible, and Convert.ChangeType then applies its usual
                // rules under the invariant culture: a Real 2.7 asked for as int gives 3, a Real
                // 2.5 gives 2 because halves round to even, and a StringUtf8 "12" gives 12.
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                {
                    return System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is OverflowException || exception is ArgumentException)
            {
                // Only the failures named in the filter are wrapped, with the original kept as the
                // inner exception; any other exception passes through unchanged.
                throw new DataConversionException(string.Format("The {0} cell does not convert to {1}.", this.JadeTypeString(format), type), exception);
            }
            // Reached when no rule applies, for example a Binary cell asked for as string, because
            // byte[] is not IConvertible.
            throw new DataConversionException(string.Format("The {0} cell does not convert to {1}.", this.JadeTypeString(format), type));
        }

        /// <summary>
        /// The number of cells in a call's parameters: a ParamList holds several, any other cell
        /// is one.
        /// </summary>
        unsafe public static int ParamCount(DskParam* list)
        {
            return list->format == DskParam.ParamList ? list->length : 1;
        }

        /// <summary>
        /// For a ParamList, body points to an array of length cells and index picks one of them,
        /// from 0 to length minus 1; any other cell is its own single parameter and comes back for
        /// every index, the same rule ParamCount uses.
        /// </summary>
        unsafe public static DskParam* ParamAt(DskParam* list, int index)
        {
            return list->format == DskParam.ParamList ? (DskParam*) list->body + index : list;
        }

        unsafe private static string GetText(DskParam* dp)
        {
            return Encoding.UTF8.GetString(GetBytes(dp));
        }

        unsafe private static void SetText(DskParam* dp, string text)
        {
            // length counts UTF-8 bytes, not characters: "é" is one char but gives a length of 2.
            SetBytes(dp, Encoding.UTF8.GetBytes(text));
        }

        unsafe private static byte[] GetBytes(DskParam* dp)
        {
            byte[] bytes = new byte[dp->length];
            // A zero length gives an empty array without reading body at all.
            if (bytes.Length > 0)
            {
                Marshal.Copy(dp->body, bytes, 0, bytes.Length);
            }
            return bytes;
        }

        unsafe private static void SetBytes(DskParam* dp, byte[] bytes)
        {
            dp->length = bytes.Length;
            // At least one byte is allocated, so even an empty array leaves a non-null body, while
            // a length of 0 still tells readers that the body holds nothing.
            dp->body = Marshal.AllocHGlobal(Math.Max(1, bytes.Length));
            Marshal.Copy(bytes, 0, dp->body, bytes.Length);
        }
    }
}
