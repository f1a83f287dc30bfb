/*
 * Holds a WPF FlowDocument that only code in this assembly can read. The public constructor leaves
 * the document null.
 */
using System.Windows.Documents;

namespace BrasaTec.CommonUI.Controls
{
    public class DNWPFFlowDocument
    {
        private System.Windows.Documents.FlowDocument _value;

        public DNWPFFlowDocument()
        {
        }
        internal DNWPFFlowDocument(System.Windows.Documents.FlowDocument obj) { _value = obj; }

        internal System.Windows.Documents.FlowDocument FlowDocument { get => _value; }

    }
}
