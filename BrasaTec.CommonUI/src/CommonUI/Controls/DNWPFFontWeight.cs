/*
 * Holds a WPF FontWeight struct that only this assembly can read. The public constructor leaves
 * its default value.
 */
using System.Windows;

namespace BrasaTec.CommonUI.Controls
{
    public class DNWPFFontWeight
    {
        private System.Windows.FontWeight _value;


        public DNWPFFontWeight()
        {
        }
        internal DNWPFFontWeight(System.Windows.FontWeight obj) { _value = obj; }

        internal System.Windows.FontWeight FontWeight { get => _value; }
    }
}
