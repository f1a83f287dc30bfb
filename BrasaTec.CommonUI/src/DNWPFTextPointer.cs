/*
 * Holds a WPF TextPointer that only internal code can supply and read, through either the property
 * or GetTextPointer, which return the same object.
 */
using System.Windows.Documents;

namespace BrasaTec
{
    public class DNWPFTextPointer
    {
        private System.Windows.Documents.TextPointer _value;

        public DNWPFTextPointer()
        {
        }

        internal DNWPFTextPointer(System.Windows.Documents.TextPointer obj)
        {
            this._value = obj;
        }

        internal TextPointer TextPointer
        {
            get { return this._value; }
        }

        internal TextPointer GetTextPointer()
        {
            return TextPointer;
        }
    }
}
