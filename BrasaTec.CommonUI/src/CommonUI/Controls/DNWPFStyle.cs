/*
 * Holds a WPF Style that only this assembly can read. The public constructor leaves it null.
 */
namespace BrasaTec.CommonUI.Controls
{
    public class DNWPFStyle
    {
        private System.Windows.Style _value;

        public DNWPFStyle()
        {
        }
        internal DNWPFStyle(System.Windows.Style obj) { _value = obj; }

        internal System.Windows.Style Style { get => _value; }
    }
}
