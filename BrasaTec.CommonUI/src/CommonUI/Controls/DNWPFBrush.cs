/*
 * Lets callers set the opacity of a wrapped WPF Brush. After the public constructor the brush is
 * null, so SetOpacity throws NullReferenceException.
 */
using System.Windows.Media;

namespace BrasaTec.CommonUI.Controls
{
    public class DNWPFBrush
    {
        private System.Windows.Media.Brush _value;

        public DNWPFBrush()
        {
        }
        internal DNWPFBrush(System.Windows.Media.Brush obj) { _value = obj; }

        internal System.Windows.Media.Brush Brush { get => _value; }

        public void SetOpacity(double opacity)
        {
            _value.Opacity = opacity;
        }
    }
}
