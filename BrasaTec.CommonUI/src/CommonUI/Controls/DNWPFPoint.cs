/*
 * Wraps a WPF Point struct. X and Y change the wrapper's own copy, and the internal Point getter
 * returns a further copy.
 */
using System.Windows;

namespace BrasaTec.CommonUI.Controls
{
    public class DNWPFPoint
    {
        private System.Windows.Point _value;

        public DNWPFPoint()
        {
        }
        internal DNWPFPoint(System.Windows.Point obj) { _value = obj; }

        internal System.Windows.Point Point { get => _value; }

        public double X { get => _value.X; set => _value.X = value; }
        public double Y { get => _value.Y; set => _value.Y = value; }
    }

}
