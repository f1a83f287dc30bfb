/*
 * Wraps a System.Drawing.Printing.Margins so callers can read and set its four edges, either on a
 * fresh instance or on one handed in by other printer code in this assembly.
 */
using System.Drawing.Printing;

namespace BrasaTec.CommonUI.Printers
{
    public class DNMargins
    {
        private Margins _value;

        public DNMargins()
        {
            _value = new Margins();
        }

        /// <summary>
        /// Keeps the passed object itself, so edge changes made here show on that Margins.
        /// </summary>
        internal DNMargins(Margins obj)
        {
            _value = obj;
        }

        internal Margins Margins {
            get => _value;
        }
        /// <summary>
        /// Values are in hundredths of an inch, as in Margins.
        /// </summary>
        public int Bottom {
            get => _value.Bottom;

            set => _value.Bottom = value;
        }
        public int Top {
            get => _value.Top;

            set => _value.Top = value;
        }
        public int Left {
            get => _value.Left;

            set => _value.Left = value;
        }
        public int Right {
            get => _value.Right;

            set => _value.Right = value;
        }
    }
}
