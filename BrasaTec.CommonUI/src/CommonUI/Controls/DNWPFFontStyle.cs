/*
 * Holds a WPF FontStyle struct that only this assembly can read. The public constructor leaves its
 * default value.
 */
using System.Windows;

namespace BrasaTec.CommonUI.Controls
{
    public class DNWPFFontStyle
    {
        private System.Windows.FontStyle _value;


        public DNWPFFontStyle()
        {
        }
        internal DNWPFFontStyle(System.Windows.FontStyle obj) { _value = obj; }

        internal System.Windows.FontStyle FontStyle { get => _value; }
    }
}
