/*
 * Wraps a System.Drawing.Font for script callers: a Setup method builds a new Font from a family
 * name, size and converted style, replacing any earlier one, and the getters then read size and
 * style flags from it. Until a Setup method runs, the stored font is null, so a Setup call must
 * come before any getter.
 */
using System.Collections.Generic;
using System.Drawing;
using BrasaTec.Common.Extension;
using System.Linq;

namespace BrasaTec
{
    public class DNGenFont
    {
        private System.Drawing.Font _value;

        public DNGenFont()
        {

        }

        internal DNGenFont(Font obj)
        {
            _value = obj;
        }

        public string GetFontFamilyNames()
        {
            // Lists the font families installed on the machine, one per line; it reads no stored
            // state, so it works before any Setup call.
            List<string> familyNames = System.Drawing.FontFamily.Families.Select(ff => ff.Name).ToList();
            return string.Join("\r\n", familyNames);
        }

        public void SetupFontEm(string familyName, int emSize, CommonUI.Controls.DNEnumFontStyle fontStyle)
        {
            FontStyle fs = Extensions.ConvertEnumToEnum<CommonUI.Controls.DNEnumFontStyle, FontStyle>(fontStyle);
            // Without a unit argument, the Font constructor measures emSize in points.
            _value = new System.Drawing.Font(familyName, emSize, fs);
        }

        public void SetupFontPoint(string familyName, int pointSize, CommonUI.Controls.DNEnumFontStyle fontStyle)
        {
            FontStyle fs = Extensions.ConvertEnumToEnum<CommonUI.Controls.DNEnumFontStyle, FontStyle>(fontStyle);
            _value = new System.Drawing.Font(familyName, pointSize, fs, System.Drawing.GraphicsUnit.Point);
        }

        public void SetupFontPixel(string familyName, int pixelSize, CommonUI.Controls.DNEnumFontStyle fontStyle)
        {
            FontStyle fs = Extensions.ConvertEnumToEnum<CommonUI.Controls.DNEnumFontStyle, FontStyle>(fontStyle);
            // Size is then in pixels: for a 16-pixel font, GetFontEMSize returns 16, while
            // GetFontSizeInPoints converts by the screen resolution, giving 12 at 96 DPI.
            _value = new System.Drawing.Font(familyName, pixelSize, fs, System.Drawing.GraphicsUnit.Pixel);
        }

        public float GetFontEMSize()
        {
            return this._value.Size;
        }

        public float GetFontSizeInPoints()
        {
            return this._value.SizeInPoints;
        }

        public bool IsItalic()
        {
            return _value.Italic;
        }

        public bool IsBold()
        {
            return _value.Bold;
        }

        public bool IsUnderline()
        {
            return _value.Underline;
        }

        public bool IsStrikeout()
        {
            return _value.Strikeout;
        }

        internal System.Drawing.Font Font
        {
            get { return _value; }
        }
    }
}
