/*
 * Holds a WPF FontStretch value; the public constructor keeps the struct default, and only
 * internal code can set or read it.
 */
using System.Windows;

namespace BrasaTec
{
    public class DNWPFFontStretch
    {
        private System.Windows.FontStretch _value;

        public DNWPFFontStretch()
        {
        }

        internal DNWPFFontStretch(System.Windows.FontStretch obj)
        {
            this._value = obj;
        }

        internal System.Windows.FontStretch FontStretch
        {
            get { return _value; }
        }
    }
}
