/*
 * Wraps a System.Drawing Font that one of the three Setup methods builds from a family name, an
 * integer size and a DNEnumFontStyle mapped to FontStyle; each call replaces the held font. The
 * getters read that font, so they need a Setup call first. The family-name listing reads the
 * installed families instead and works without one.
 */
using BrasaTec.Common.Extension;
using System.Drawing;
using System.Linq;

// ReSharper disable RedundantTypeArgumentsOfMethod

namespace BrasaTec.CommonUI.Controls
{
    public class DNFont
    {
        private Font _value;

        public DNFont()
        {
        }

        internal DNFont(Font obj)
        {
            this._value = obj;
        }

        internal Font Font
        {
            get
            {
                return this._value;
            }
        }

        /// <summary>
        /// Size is in the font's own unit, so after SetupFontPixel with 12 this returns 12, while
        /// GetFontSizeInPoints converts that to points.
        /// </summary>
        public float GetFontEMSize()
        {
            return _value.Size;
        }

        public string GetFontFamilyNames()
        {
            // Names are joined by CRLF with no trailing separator; an empty string comes back if
            // no families are found.
            var ffs = FontFamily.Families;
            var list = ffs.Select(ff => ff.Name).ToList();
            return string.Join("\r\n", list);
        }

        public float GetFontSizeInPoints()
        {
            return _value.SizeInPoints;
        }

        public bool IsBold()
        {
            return _value.Bold;
        }

        public bool IsItalic()
        {
            return _value.Italic;
        }

        public bool IsStrikeout()
        {
            return _value.Strikeout;
        }

        public bool IsUnderline()
        {
            return _value.Underline;
        }

        public void SetupFontEm(string familyName, int emSize, DNEnumFontStyle fontStyle)
        {
            // No GraphicsUnit is passed, so the Font constructor's default unit applies.
            _value = new Font(familyName, emSize,
                fontStyle.ConvertEnumToEnum<DNEnumFontStyle, FontStyle>());
        }

        public void SetupFontPixel(string familyName, int pixelSize, DNEnumFontStyle fontStyle)
        {
            _value = new Font(familyName, pixelSize,
                fontStyle.ConvertEnumToEnum<DNEnumFontStyle, FontStyle>(), GraphicsUnit.Pixel);
        }

        public void SetupFontPoint(string familyName, int pointSize, DNEnumFontStyle fontStyle)
        {
            _value = new Font(familyName, pointSize,
                fontStyle.ConvertEnumToEnum<DNEnumFontStyle, FontStyle>(), GraphicsUnit.Point);
        }
    } // end-class
}
