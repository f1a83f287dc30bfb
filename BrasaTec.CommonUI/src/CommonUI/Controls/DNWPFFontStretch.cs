/*
 * Holds a WPF FontStretch that only this assembly can read. As a struct, it starts at its default
 * value, never null.
 */
using System.Windows;

namespace BrasaTec.CommonUI.Controls
{
    public class DNWPFFontStretch
    {
        private System.Windows.FontStretch _value;


        public DNWPFFontStretch()
        {
        }
        internal DNWPFFontStretch(System.Windows.FontStretch obj) { _value = obj; }

        internal System.Windows.FontStretch FontStretch { get => _value; }
    }
}
