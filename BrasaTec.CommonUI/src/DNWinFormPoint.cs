/*
 * Holds a System.Drawing.Point with settable coordinates; since Point is a struct, X and Y change
 * the stored copy, and the Point getter returns a separate copy.
 */
using System.Drawing;

namespace BrasaTec
{
    public class DNWinFormPoint
    {
        private System.Drawing.Point _value;

        public DNWinFormPoint() { }

        internal DNWinFormPoint(Point obj)
        {
            _value = obj;
        }

        public int X 
        {
            set { _value.X = value; }
            get { return _value.X; }
        }

        public int Y
        {
            set { _value.Y = value; }
            get { return _value.Y; }
        }

        public Point Point
        {
            get { return this._value; }
        }
    }
}
