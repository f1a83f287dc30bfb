/*
 * Wraps a GDI+ ImageList, Image, Point, Rectangle and RectangleF in public classes whose raw
 * values can be read only inside this assembly. DNImage also converts its image to and from byte
 * arrays. The other wrappers hold value types, so each keeps its own copy, and its setters change
 * only that copy.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrasaTec.Common.Imaging;

namespace BrasaTec.CommonUI.Controls
{
    public class DNImageList
    {
        private ImageList _value = null;
        public DNImageList()
        {
        }
        internal DNImageList(ImageList obj) { _value = obj; }

        internal ImageList ImageList { get => _value; }

    }

    public class DNImage
    {
        private Image _value = null;

		public DNImage()
        {
        }
        internal DNImage(Image obj) { _value = obj; }

        internal Image Image { get => _value; }

        /// <summary>
        /// Returns null when no image is held. Otherwise it encodes the image into a memory buffer
        /// in the format that ToImageFormat maps to and returns all of the buffer's bytes;
        /// GetImageBmpBinary is this call with BMP.
        /// </summary>
        public byte[] GetImageBinary(DNEnumImageFormat format)
        {
            if (_value == null) return null;
            using (System.IO.MemoryStream buffer = new System.IO.MemoryStream())
            {
                _value.Save(buffer, format.ToImageFormat());
                buffer.Position = 0;
                return buffer.ToArray();
            }
        }
        public byte[] GetImageBmpBinary()
        {
            return GetImageBinary(DNEnumImageFormat.BMP);
        }
        /// <summary>
        /// A null array throws from the MemoryStream constructor. Bytes that GDI+ cannot read as an
        /// image make FromStream throw, and the earlier image is then kept.
        /// </summary>
        public void LoadImageBinary(byte[] data)
        {
            // The loaded image replaces any earlier one held by this wrapper. GDI+ reads the image
            // from its stream while it lives, so the stream stays open with it.
            _value = System.Drawing.Image.FromStream(new System.IO.MemoryStream(data));
        }

    }
    public class DNPoint
    {
        private System.Drawing.Point _value;

        public DNPoint()
        {
        }
        internal DNPoint(System.Drawing.Point obj) { _value = obj; }

        /// <summary>
        /// Returns a copy of the struct, so later X or Y changes on this wrapper do not reach a
        /// Point already read. The rectangle wrappers below work the same way.
        /// </summary>
        internal System.Drawing.Point Point { get => _value; }

        public int X { get => _value.X; set => _value.X = value; }
        public int Y { get => _value.Y; set => _value.Y = value; }
    }
    public class DNRectangle
    {
        private System.Drawing.Rectangle _value;

        public DNRectangle()
        {
        }
        internal DNRectangle(System.Drawing.Rectangle obj) { _value = obj; }
        internal System.Drawing.Rectangle Rectangle { get => _value; }
        public int X { get => _value.X; set => _value.X = value; }
        public int Y { get => _value.Y; set => _value.Y = value; }
        public int Width { get => _value.Width; set => _value.Width = value; }
        public int Height { get => _value.Height; set => _value.Height = value; }
    }
    public class DNRectangleF
    {
        private System.Drawing.RectangleF _value;

        public DNRectangleF()
        {
        }
        internal DNRectangleF(System.Drawing.RectangleF obj) { _value = obj; }
        internal System.Drawing.RectangleF RectangleF { get => _value; }
        public float X { get => _value.X; set => _value.X = value; }
        public float Y { get => _value.Y; set => _value.Y = value; }
        public float Width { get => _value.Width; set => _value.Width = value; }
        public float Height { get => _value.Height; set => _value.Height = value; }
    }
}
