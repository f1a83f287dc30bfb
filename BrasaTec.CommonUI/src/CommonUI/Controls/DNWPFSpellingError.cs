/*
 * Wraps a WPF SpellingError and returns its suggestions as one string, joined by CRLF with no
 * trailing line break; with no suggestions the string is empty.
 */
using System;
using System.Linq;
using System.Windows.Controls;

namespace BrasaTec.CommonUI.Controls
{
    public class DNWPFSpellingError
    {
        private System.Windows.Controls.SpellingError _value;

        public DNWPFSpellingError()
        {
        }
        internal DNWPFSpellingError(System.Windows.Controls.SpellingError obj) { _value = obj; }

        internal System.Windows.Controls.SpellingError SpellingError { get => _value; }

        public string GetSuggestions()
        {
            return String.Join("\r\n", _value.Suggestions);
        }
    }
}
