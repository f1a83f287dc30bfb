/*
 * Wraps a WPF Thickness struct. The side setters change the wrapper's own copy, so a Thickness
 * already read through the internal getter keeps its old values. SetUniformLength replaces all
 * four sides; for example, 5 gives Left, Top, Right and Bottom of 5.
 */
using System.Windows;

namespace BrasaTec.CommonUI.Controls
{
    public class DNWPFThickness
    {
        private System.Windows.Thickness _value;

        public DNWPFThickness()
        {
        }
        internal DNWPFThickness(System.Windows.Thickness obj) { _value = obj; }

        internal System.Windows.Thickness Thickness { get => _value; }

        public void SetBottom(double value)
        {
            _value.Bottom=value;
        }
        public void SetLeft(double value)
        {
			_value.Left = value;
        }
        public void SetRight(double value)
        {
			_value.Right = value;
        }
        public void SetTop(double value)
        {
			_value.Top = value;
        }
        public void SetUniformLength(double value)
        {
			_value = new Thickness(value);
        }
    }
}
