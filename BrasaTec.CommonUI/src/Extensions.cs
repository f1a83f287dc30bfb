using System.Globalization;
using System.Text;

namespace System
{
    internal static class Extensions
    {
        /// <summary>
        /// Turns the raw bytes of a drag format into text, up to the first NUL: UTF-16 (a byte order
        /// mark, or a zero second byte as in UniformResourceLocatorW), else UTF-8 where the bytes
        /// are valid UTF-8, else the ANSI code page. Gives an empty string when nothing decodes.
        /// </summary>
        internal static string ConvertEncodingsAsStringUtf8(this byte[] data, bool encoderShouldEmitUTF8Identifier)
        {
            if (data == null || data.Length == 0) return "";

            Encoding encoding;
            var start = 0;
            if (data.Length >= 2 && data[0] == 0xFF && data[1] == 0xFE)
            {
                encoding = Encoding.Unicode;
                start = 2;
            }
            else if (data.Length >= 2 && data[0] == 0xFE && data[1] == 0xFF)
            {
                encoding = Encoding.BigEndianUnicode;
                start = 2;
            }
            else if (data.Length >= 2 && data[0] != 0 && data[1] == 0)
            {
                encoding = Encoding.Unicode;
            }
            else
            {
                encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier, true);
                if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF) start = 3;
            }

            string text;
            try
            {
                text = encoding.GetString(data, start, data.Length - start);
            }
            catch (DecoderFallbackException)
            {
                text = Encoding.GetEncoding(CultureInfo.CurrentCulture.TextInfo.ANSICodePage).GetString(data);
            }

            var end = text.IndexOf('\0');
            return end < 0 ? text : text.Substring(0, end);
        }
    }
}
