/*
 * Holds a WPF TextPointer that only code in this assembly can read. The public constructor leaves
 * it null.
 */
using System.Windows.Documents;

namespace BrasaTec.CommonUI.Controls
{
    public class DNWPFTextPointer
    {
        private System.Windows.Documents.TextPointer _value;


        internal DNWPFTextPointer(System.Windows.Documents.TextPointer obj) { _value = obj; }
        public DNWPFTextPointer()
		{
        }

        internal System.Windows.Documents.TextPointer TextPointer { get => _value; }
    }
}
