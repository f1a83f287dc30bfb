/*
 * Exposes a WPF spelling error whose only public operation lists its correction suggestions; the
 * error itself is supplied and read by internal code.
 */
using System.Windows.Controls;

namespace BrasaTec
{
    public class DNWPFSpellingError
    {
        private System.Windows.Controls.SpellingError _value;

        public DNWPFSpellingError()
        {
        }

        internal DNWPFSpellingError(System.Windows.Controls.SpellingError obj)
        {
            _value = obj;
        }

        public string GetSuggestions()
        {
            // Suggestions are joined with CRLF, so an error with no suggestions gives an empty
            // string.
            return string.Join("\r\n", _value.Suggestions);
        }

        internal System.Windows.Controls.SpellingError SpellingError
        {
            get { return _value; }
        }
    }
}
