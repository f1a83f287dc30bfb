/*
 * Public holders for System.Drawing color and style values, which code in this assembly reads back
 * through internal properties. DNColor is filled by one of its From methods and then queried per
 * channel or by name, and each From call replaces the previous color. The two X classes only carry
 * a FontStyle or KnownColor. DN enum values are mapped to the System.Drawing enums through
 * ConvertEnumToEnum.
 */
using BrasaTec.Common.Extension;
using System.Drawing;

// ReSharper disable RedundantTypeArgumentsOfMethod

namespace BrasaTec.CommonUI.Controls
{
    public class DNColor
    {
        /// <summary>
        /// Starts as default(Color), so every channel getter returns 0 until a From method runs.
        /// </summary>
        private Color _value;

        public DNColor()
        {
        }

        internal DNColor(Color obj)
        {
            this._value = obj;
        }

        internal Color Color
        {
            get
            {
                return this._value;
            }
        }

        /// <summary>
        /// Color.FromArgb throws ArgumentException when any component lies outside 0 to 255, and
        /// FromRgb below has the same rule.
        /// </summary>
        public void FromArgb(int alpha, int r, int g, int b)
        {
            _value = Color.FromArgb(alpha, r, g, b);
        }

        public void FromKnownColor(DNEnumKnownColor color)
        {
            var x = color.ConvertEnumToEnum<DNEnumKnownColor, KnownColor>();
            _value = Color.FromKnownColor(x);
        }

        /// <summary>
        /// An unrecognised name does not throw; it gives a color that is not a known color and
        /// whose components are all zero.
        /// </summary>
        public void FromName(string name)
        {
            _value = Color.FromName(name);
        }

        public void FromRgb(int r, int g, int b)
        {
            _value = Color.FromArgb(r, g, b);
        }

        public int GetA()
        {
            return this._value.A;
        }

        public int GetB()
        {
            return this._value.B;
        }

        public string GetColorName()
        {
            return _value.Name;
        }

        public int GetG()
        {
            return this._value.G;
        }

        public int GetR()
        {
            return this._value.R;
        }
    } // end-class

    public class DNEnumFontStyleX
    {
        private FontStyle _value;

        public DNEnumFontStyleX()
        {
        }

        internal DNEnumFontStyleX(FontStyle obj)
        {
            this._value = obj;
        }

        internal FontStyle FontStyle
        {
            get
            {
                return this._value;
            }
        }
    } // end-class

    public class DNEnumKnownColorX
    {
        private KnownColor _value;

        public DNEnumKnownColorX()
        {
        }

        internal DNEnumKnownColorX(KnownColor obj)
        {
            this._value = obj;
        }

        internal KnownColor KnownColor
        {
            get
            {
                return this._value;
            }
        }

        public void FromKnownColor(DNEnumKnownColor color)
        {
            _value = color.ConvertEnumToEnum<DNEnumKnownColor, KnownColor>();
        }
    } // end-class
} // end-namespace
