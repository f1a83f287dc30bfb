using System.Windows;

namespace BrasaTec
{
    /// <summary>
    /// This class acts as an extra layer above System.Windows.Style.
    /// This class has a default constructor and therefore can be accessed by IronPython.
    /// </summary>
    public class StyleWrapper
    {
        /// <summary>
        /// Stays null unless the internal constructor is used, so the Style property returns null
        /// for instances a script creates with new().
        /// </summary>
        private System.Windows.Style _value = null;

        /// <summary>
        /// Default constructor.
        /// In order to access this constructor from IronPython, 
        /// we can simply call new() without any arguments.
        /// </summary>
        public StyleWrapper()
        {

        }

        /// <summary>
        /// The user will pass the _value instance of the System.Windows.Style.
        /// </summary>
        internal StyleWrapper(System.Windows.Style obj)
        {
            this._value = obj;
        }

        /// <summary>
        /// Only host code reads this; scripts receive the wrapper and pass it back unchanged.
        /// </summary>
        internal System.Windows.Style Style
        {
            get { return this._value; }
        }
    }
}
