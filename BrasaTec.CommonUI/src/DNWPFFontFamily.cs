using System.Windows;
using System.Windows.Media;

namespace BrasaTec
{
    /// <summary>
    /// This class acts as an extra layer above System.Windows.Media.FontFamily.
    /// This class has a default constructor and therefore can be accessed by IronPython.
    /// </summary>
    public class DNWPFFontFamily
    {
        /// <summary>
        /// Null for script-created instances; no public member sets it, so only host-built wrappers
        /// carry a family.
        /// </summary>
        private System.Windows.Media.FontFamily _value = null;

        /// <summary>
        /// Default constructor.
        /// In order to access this constructor from IronPython, 
        /// we can simply call new() without any arguments.
        /// </summary>
        public DNWPFFontFamily()
        {

        }

        /// <summary>
        /// The user will pass the _value instance of the System.Windows.Media.FontFamily.
        /// </summary>
        internal DNWPFFontFamily(System.Windows.Media.FontFamily obj)
        {
            this._value = obj;
        }

        /// <summary>
        /// Returns the same FontFamily object the host passed in, or null when the parameterless
        /// constructor was used.
        /// </summary>
        internal System.Windows.Media.FontFamily FontFamily
        {
            get { return this._value; }
        }
    }
}
