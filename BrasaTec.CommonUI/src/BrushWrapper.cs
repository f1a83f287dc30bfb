using System.Windows.Media;

namespace BrasaTec
{
    /// <summary>
    /// This class acts as an extra layer above System.Windows.Media.Brush.
    /// IronPython cannot access to the constructor of the System.Windows.Media.Brush because there is no default constructor.
    /// This class has a default constructor and therefore can be accessed by IronPython.
    /// </summary>
    public class BrushWrapper
    {
        /// <summary>
        /// Null for script-created instances; only the internal constructor supplies a brush.
        /// </summary>
        private System.Windows.Media.Brush _value;

        /// <summary>
        /// Default constructor.
        /// In order to access this constructor from IronPython, 
        /// we can simply call new() without any arguments.
        /// </summary>
        public BrushWrapper()
        {

        }

        /// <summary>
        /// The user will pass the _value instance of the System.Windows.Media.Brush.
        /// </summary>
        internal BrushWrapper(System.Windows.Media.Brush obj)
        {
            this._value = obj;
        }

        /// <summary>
        /// Changes the shared brush object itself, so every element using this brush is affected.
        /// Opacity runs from 0.0 (transparent) to 1.0 (opaque).
        /// </summary>
        public void SetOpacity(double opacity)
        {
            this._value.Opacity = opacity;
        }

        internal System.Windows.Media.Brush Brush
        {
            get { return this._value; }
        }
    }
}
