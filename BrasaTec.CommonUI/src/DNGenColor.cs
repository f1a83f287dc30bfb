/*
 * Wraps a System.Drawing.Color behind a parameterless constructor: callers create an empty
 * instance, set a color through a From method, which replaces the whole stored value, then read
 * its components back.
 */
using System.Drawing;
using BrasaTec.Common.Extension;

namespace BrasaTec
{
    public class DNGenColor
    {
        private System.Drawing.Color _value;

        public DNGenColor() { }

        internal DNGenColor(Color obj)
        {
            _value = obj;
        }

        public void FromKnownColor(CommonUI.Controls.DNEnumKnownColor color)
        {
            var knownColor = Extensions.ConvertEnumToEnum<CommonUI.Controls.DNEnumKnownColor, KnownColor>(color);
            _value = Color.FromKnownColor(knownColor);
        }

        public void FromRgb(int r, int g, int b)
        {
            // Alpha is fixed at 255 here, so FromRgb(255, 128, 0) followed by GetA() returns 255;
            // any component outside 0 to 255 throws ArgumentException.
            _value = Color.FromArgb(r, g, b);
        }

        public void FromArgb(int alpha, int r, int g, int b)
        {
            _value = Color.FromArgb(alpha, r, g, b);
        }

        public void FromName(string name)
        {
            // An unrecognized name still yields a color that carries that name, but with all four
            // components zero.
            _value = Color.FromName(name);
        }

        public int GetA()
        {
            return _value.A;
        }

        public int GetR()
        {
            return _value.R;
        }

        public int GetG()
        {
            return _value.G;
        }

        public int GetB()
        {
            return _value.B;
        }

        public string GetColorName()
        {
            return _value.Name;
        }

        internal Color Color
        {
            get { return _value; }
        }
    }
}
