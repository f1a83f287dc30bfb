/*
 * Holds a WPF FlowDocument that only internal code can supply and read; the public parameterless
 * constructor leaves it null.
 */
using System.Windows.Documents;

namespace BrasaTec
{
    public class DNWPFFlowDocument
    {
        private System.Windows.Documents.FlowDocument _value;

        public DNWPFFlowDocument()
        {
        }

        internal DNWPFFlowDocument(System.Windows.Documents.FlowDocument obj)
        {
            this._value = obj;
        }

        internal FlowDocument FlowDocument
        {
            get { return _value; }
        }
    }
}
