namespace BrasaTec
{
    /// <summary>
    /// This class acts as an extra layer above System.Windows.Point.
    /// This class has a default constructor and therefore can be accessed by IronPython.
    /// </summary>
    public class PointWrapper
    {
        /// <summary>
        /// Starts at (0,0) when created by a script.
        /// </summary>
        private System.Windows.Point _value;

        /// <summary>
        /// Default constructor.
        /// In order to access this constructor from IronPython, 
        /// we can simply call new() without any arguments.
        /// </summary>
        public PointWrapper()
        {

        }

        /// <summary>
        /// The user will pass the _value instance of the System.Windows.Point.
        /// </summary>
        internal PointWrapper(System.Windows.Point obj)
        {
            this._value = obj;
        }

        public double X
        {
            // Writes straight into the field, so the struct is changed in place rather than a
            // discarded copy.
            set { _value.X = value; }
            get { return _value.X; }
        }

        public double Y
        {
            set { _value.Y = value; }
            get { return _value.Y; }
        }

        /// <summary>
        /// Returns a copy of the point; later X/Y changes are not reflected in it.
        /// </summary>
        internal System.Windows.Point Point
        {
            get { return this._value; }
        }

        internal System.Windows.Point GetPoint()
        {
            return Point;
        }
    }
}
