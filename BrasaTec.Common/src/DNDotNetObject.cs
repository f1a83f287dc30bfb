/*
 * Keeps one value of any type in a single shared field, so a caller can pass it along and read it
 * back later. Each setter replaces whatever was stored before. Each getter returns the value only
 * when its runtime type matches the type asked for, and throws otherwise. GetObjectType reports
 * which type is currently held.
 */
using System;

namespace BrasaTec.Common
{
    // Function             Input                   Output
    // ---------            -------                 --------
    // SetObject            object                  -
    // SetBoolean           bool                    -
    // SetByte              byte                    -
    // SetInt32             Int                     -
    // SetInt64             Long                    -
    // SetDouble            Double                  -
    // SetDecimal           Decimal                 -
    // SetChar              Char                    -
    // SetString            String                  -
    // SetDateTime          DateTime                -
    // SetDateTimeOffset    DateTimeOffset          -
    // SetTimeSpan          TimeSpan                -
    // SetBinary            Byte()                  -
    // GetObjectType        -                       TypeName
    // GetObject            -                       object
    // GetBoolean           -                       bool
    // GetByte              -                       byte
    // GetInt32             -                       Int
    // GetInt64             -                       Long
    // GetDouble            -                       Double
    // GetDecimal           -                       Decimal
    // GetChar              -                       Char
    // GetString            -                       String
    // GetDateTime          -                       DateTime
    // GetDateTimeOffset    -                       DateTimeOffset
    // GetTimeSpan          -                       TimeSpan
    // GetBinary            -                       Byte()

    public class DNDotNetObject
    {
        /// <summary>
        /// Shared by every setter and getter. It is null until something is stored, and each Set
        /// call overwrites it.
        /// </summary>
        internal object Value;

        #region Store Value

        /// <summary>
        /// Accepts any object, including null. A later typed getter still succeeds only if the
        /// object's runtime type matches that getter's type.
        /// </summary>
        public void SetObject(object val) { Value = val; }

        /// <summary>
        /// Value-type arguments are boxed as their own type, so only the getter of that same type
        /// can read them back.
        /// </summary>
        public void SetBoolean(bool val) { Value = val; }
        public void SetByte(byte val) { Value = val; }
        public void SetInt32(int val) { Value = val; }
        public void SetInt64(Int64 val) { Value = val; }
        public void SetDouble(Double val) { Value = val; }
        public void SetDecimal(decimal val) { Value = val; }
        public void SetChar(char val) { Value = val; }
        public void SetString(string val) { Value = val; }
        public void SetDateTime(DateTime val) { Value = val; }
        public void SetDateTimeOffset(DateTimeOffset val) { Value = val; }
        public void SetTimeSpan(TimeSpan val) { Value = val; }
        public void SetBinary(byte[] val) { Value = val; }

        #endregion

        public string GetObjectType()
        {
            // Returns null when nothing or null is stored; otherwise the short type name, e.g.
            // "Int32" after SetInt32(5) or "Byte[]" after SetBinary.
            return Value?.GetType().Name;
        }

        private T GetValue<T>()
        {
            T val = default(T);
            // The check does no conversion: after SetInt32(5), GetInt64 throws "Not Int64". A null
            // Value also fails the check, so GetString after SetString(null) throws instead of
            // returning null.
            if (Value is T)
                val = (T)Value;
            else
                throw new Exception("Not " + typeof(T).Name);

            return val;
        }

        #region Retrieve Value

        public bool GetBoolean() { return GetValue<bool>(); }
        public byte GetByte() { return GetValue<byte>(); }
        public Int32 GetInt32() { return GetValue<Int32>(); }
        public Int64 GetInt64() { return GetValue<Int64>(); }
        public Double GetDouble() { return GetValue<Double>(); }
        public decimal GetDecimal() { return GetValue<decimal>(); }
        public char GetChar() { return GetValue<char>(); }
        public string GetString() { return GetValue<string>(); }
        public DateTime GetDateTime() { return GetValue<DateTime>(); }
        public DateTimeOffset GetDateTimeOffset() { return GetValue<DateTimeOffset>(); }
        public TimeSpan GetTimeSpan() { return GetValue<TimeSpan>(); }
        /// <summary>
        /// The cast hands back the same array reference that SetBinary stored, so changing the
        /// returned array changes the stored value.
        /// </summary>
        public byte[] GetBinary() { return GetValue<byte[]>(); }
        #endregion
    }
}
