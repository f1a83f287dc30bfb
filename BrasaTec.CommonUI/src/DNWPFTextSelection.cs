using System.Windows.Documents;

namespace BrasaTec
{
    public class DNWPFTextSelection
    {
        /// <summary>
        /// Null for script-created instances, since no public member assigns a selection.
        /// </summary>
        private TextSelection _value;

        public DNWPFTextSelection() { }

        internal DNWPFTextSelection(TextSelection obj)
        {
            this._value = obj;
        }

        /// <summary>
        /// Get the selected text within the current rich textbox.
        /// </summary>
        public string GetSelectedText()
        {
            // Reads the text selected at call time, so repeated calls can differ as the user
            // edits.
            return _value.Text;
        }

        internal TextSelection TextSelection
        {
            get { return _value; }
        }
    }
}
