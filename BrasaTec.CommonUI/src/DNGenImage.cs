using System;
using System.Drawing;
using System.IO;
using BrasaTec.Common.Imaging;

namespace BrasaTec
{
    /// <summary>
    /// This class is needed because we may have a problem with using some ActiveX controls with direct
    /// IronPython invocation as in:
    /// 
    ///     imageProperty = imagePropertyLabel.Handle
    ///
    /// The above code may pick up a pointer to an object that is... not itself?
    /// Calling System.Object.ReferenceEquals(imagePropertyLabel, imageProperty) returns False!
    /// 
    /// </summary>
    public class DNGenImage
    {
        private Image _value;

        public DNGenImage()
        {
        }

        internal DNGenImage(Image obj)
        {
            _value = obj;
        }

        /// <summary>
        /// Replaces any earlier image; the bytes must be in a format GDI+ can decode.
        /// </summary>
        public void LoadImageBinary(byte[] data)
        {
            // GDI+ reads the image from its stream while it lives, so the stream stays open with it.
            _value = Image.FromStream(new MemoryStream(data));
        }

        public byte[] GetImageBmpBinary()
        {
            return GetImageBinary(DNEnumImageFormat.BMP);
        }

        public byte[] GetImageBinary(DNEnumImageFormat format)
        {
            // Returns null when no image has been loaded or supplied.
            if (_value == null)
            {
                return null;
            }

            using (MemoryStream stream = new MemoryStream())
            {
                // The target encoding comes from the DNEnumImageFormat mapping, so the output bytes
                // depend on the chosen format.
                _value.Save(stream, format.ToImageFormat());
                stream.Position = 0;
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Public, unlike the other wrappers, so scripts can read the Image directly.
        /// </summary>
        public Image Image
        {
            get { return _value; }
        }
    }
}
