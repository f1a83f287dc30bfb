/*
 * Holds a WPF FontWeight value; the public constructor keeps the struct default, and only internal
 * code can set or read it.
 */
using System.Windows;

namespace BrasaTec
{
    public class DNWPFFontWeight
    {
        private System.Windows.FontWeight _value;

        public DNWPFFontWeight()
        {
        }

        internal DNWPFFontWeight(System.Windows.FontWeight obj)
        {
            this._value = obj;
        }

        internal System.Windows.FontWeight FontWeight
        {
            get { return _value; }
        }
    }
}
