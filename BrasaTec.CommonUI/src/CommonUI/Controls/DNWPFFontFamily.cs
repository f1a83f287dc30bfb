/*
 * Holds a WPF FontFamily that only this assembly can read. The public constructor leaves it null.
 */
namespace BrasaTec.CommonUI.Controls
{
    public class DNWPFFontFamily
    {
        private System.Windows.Media.FontFamily _value;

        public DNWPFFontFamily()
        {
        }
        internal DNWPFFontFamily(System.Windows.Media.FontFamily obj) { _value = obj; }

        internal System.Windows.Media.FontFamily FontFamily { get => _value; }

    }
}
