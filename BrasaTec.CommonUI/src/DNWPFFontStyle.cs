/*
 * Holds a WPF FontStyle value; the public constructor keeps the struct default, and only internal
 * code can set or read it.
 */
using System.Windows;

namespace BrasaTec
{
    public class DNWPFFontStyle
    {
        private System.Windows.FontStyle _value;

        public DNWPFFontStyle()
        {
        }

        internal DNWPFFontStyle(System.Windows.FontStyle obj)
        {
            this._value = obj;
        }

        internal System.Windows.FontStyle FontStyle
        {
            get { return _value; }
        }
    }
}
