using System;
using System.Drawing;
using System.Reflection;
using System.Text;

namespace BrasaTec.Common
{
    internal static class Extensions
    {
        #region Endians

        /// <summary>
        /// Searches both instance and static, public and non-public members declared on this exact
        /// type. Inherited private fields are not found. A null instance only works for static
        /// fields, and an unknown name returns null.
        /// </summary>
        internal static object GetInstanceField(Type type, object instance, string fieldName)
        {
            BindingFlags bindFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo field = type.GetField(fieldName, bindFlags);
            if (field != null) return field.GetValue(instance);
            return null;
        }

        ///<summary>
        /// Gets if this encoding is Big Endian (applicable only for UnicodeEncoding and UTF32Encoding)
        ///</summary>
        ///<param name="encoding"></param>
        ///<returns>True if big endian, false if not</returns>
        ///<remarks>
        /// Final UTF32Encoding object has a private "bigEndian" member variable, 
        /// regular UTF32Encoding.bigEndianDefault holds the default value which is 
        /// true for Windows, so we use reflection to the object private member variable, 
        /// other UTF32Encoding properties return same results regardless of endianness. 
        /// UnicodeEncoding has the same private member variable.
        /// </remarks>
        internal static bool GetEncodingBigEndian(this Encoding encoding)
        {
            //UnicodeEncoding for UTF16
            if (encoding.GetType() == typeof(UnicodeEncoding))
            {
                // Reads the private field by name, so a runtime without that field yields null
                // here. Control then drops through to the false default instead of throwing.
                object bigEndianVal = GetInstanceField(typeof(UnicodeEncoding), encoding, "bigEndian");
                if (bigEndianVal != null)
                {
                    return (bool)bigEndianVal;
                }
            }

            //UTF32Encoding for UTF32
            if (encoding.GetType() == typeof(UTF32Encoding))
            {
                object bigEndianVal = GetInstanceField(typeof(UTF32Encoding), encoding, "bigEndian");
                if (bigEndianVal != null)
                {
                    return (bool)bigEndianVal;
                }
            }

            // Every other encoding reports little endian, including UTF-8 and ASCII, which have no
            // byte order.
            return false;
        }

        #endregion

        /// <summary>
        /// Images count as equal only when size, file format, pixel format and every pixel match.
        /// Two nulls still compare unequal.
        /// </summary>
        public static bool Equals(Image first, Image second)
        {
            // Check if either is NULL
            if (first == null || second == null)
                return false;

            // Check dimensions
            if (first.Width != second.Width)
                return false;
            if (first.Height != second.Height)
                return false;

            // Image file format, for example PNG against BMP, so identical pixels loaded from
            // different formats are unequal.
            if (first.RawFormat.Guid != second.RawFormat.Guid)
                return false;

            if (first.PixelFormat != second.PixelFormat)
                return false;

            // The loop keeps scanning after the first mismatch, so it always visits every pixel.
            // The casts throw when either image is not a Bitmap.
            bool retVal = true;
            for (int x = 0; x < first.Width; ++x)
                for (int y = 0; y < first.Height; ++y)
                {
                    // Comparing the Color strings also tells apart named and unnamed colors with
                    // the same ARGB value.
                    string fcolor = ((Bitmap)first).GetPixel(x, y).ToString();
                    string scolor = ((Bitmap)second).GetPixel(x, y).ToString();
                    if (fcolor != scolor)
                        retVal = false;
                }

            return retVal;
        }
    }
}
