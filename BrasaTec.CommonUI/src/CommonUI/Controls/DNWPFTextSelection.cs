/*
 * Wraps a WPF TextSelection and reads its plain text. After the public constructor the selection
 * is null, so GetSelectedText throws NullReferenceException.
 */
using System.Windows.Documents;

namespace BrasaTec.CommonUI.Controls
{
    public class DNWPFTextSelection
    {
        private System.Windows.Documents.TextSelection _value;


        internal DNWPFTextSelection(System.Windows.Documents.TextSelection obj) { _value = obj; }
        public DNWPFTextSelection()
		{

        }

        internal System.Windows.Documents.TextSelection TextSelection { get => _value; }

        public string GetSelectedText()
        {
            return _value.Text;
        }
    }
}
