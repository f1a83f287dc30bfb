using System;
using System.Drawing.Imaging;

namespace BrasaTec.Common.Imaging
{
    /// <summary>
    /// The GDI+ image file formats, one per static ImageFormat property.
    /// </summary>
    public enum DNEnumImageFormat
    {
        BMP,
        EMF,
        EXIF,
        GIF,
        ICON,
        JPEG,
        MEMORYBMP,
        PNG,
        TIFF,
        WMF
    }

    public static class DNEnumImageFormatExtensions
    {
        private static readonly ImageFormat[] Formats =
        {
            ImageFormat.Bmp, ImageFormat.Emf, ImageFormat.Exif, ImageFormat.Gif, ImageFormat.Icon,
            ImageFormat.Jpeg, ImageFormat.MemoryBmp, ImageFormat.Png, ImageFormat.Tiff, ImageFormat.Wmf
        };

        public static ImageFormat ToImageFormat(this DNEnumImageFormat format)
        {
            return Formats[(int)format];
        }

        /// <summary>
        /// Image.RawFormat is a new instance on every read, so formats are matched by Guid. An
        /// unknown format throws ArgumentException.
        /// </summary>
        public static DNEnumImageFormat ToDNImageFormat(this ImageFormat format)
        {
            var index = Array.FindIndex(Formats, f => f.Guid == format.Guid);
            if (index < 0)
                throw new ArgumentException("Unknown image format " + format.Guid, nameof(format));
            return (DNEnumImageFormat)index;
        }
    }
}
