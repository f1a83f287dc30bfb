using System.Windows;

namespace BrasaTec
{
    /// <summary>
    /// This class acts as an extra layer above System.Windows.Thickness.
    /// This class has a default constructor and therefore can be accessed by IronPython.
    /// </summary>
    public class DNWPFThickness
    {
        private System.Windows.Thickness _value;

        /// <summary>
        /// Default constructor.
        /// In order to access this constructor from IronPython, 
        /// we can simply call new() without any arguments.
        /// </summary>
        public DNWPFThickness()
        {
            // All four sides start at zero.
            this._value = new System.Windows.Thickness();
        }

        /// <summary>
        /// The user will pass the _value instance of the System.Windows.Thickness.
        /// </summary>
        internal DNWPFThickness(System.Windows.Thickness obj)
        {
            this._value = obj;
        }

        public void SetUniformLength(double value)
        {
            // Replaces all four sides, discarding earlier SetLeft/SetTop calls; for example 5
            // gives 5,5,5,5.
            this._value = new System.Windows.Thickness(value);
        }

        public void SetBottom(double value)
        {
            // Thickness is a struct held in a field, so this changes the wrapper's own copy in
            // place.
            this._value.Bottom = value;
        }

        public void SetLeft(double value)
        {
            this._value.Left = value;
        }

        public void SetRight(double value)
        {
            this._value.Right = value;
        }

        public void SetTop(double value)
        {
            this._value.Top = value;
        }

        /// <summary>
        /// Returns a copy; setters called after the host reads it do not affect that copy.
        /// </summary>
        internal System.Windows.Thickness Thickness
        {
            get { return this._value; }
        }
    }
}
