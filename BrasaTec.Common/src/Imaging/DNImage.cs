/*
 * Decodes image bytes with System.Drawing to report size and format, and to re-encode the image in
 * another format, with an option to flatten transparency onto a solid colour. The public
 * ImageOption fields and SetCrop build up settings that ApplyImageOptionsTransformation hands to
 * ImageResizer in one pass. A negative number, a zero rotation or an empty format leaves a setting
 * out, so callers set only the fields they need. The settings stay on the instance between calls;
 * no member resets them or clears the crop.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ImageResizer;
using BrasaTec.Common.Extension;

namespace BrasaTec.Common.Imaging
{
    // Wrapper per il tipo Image.

    // Classe Image:
    // http://msdn.microsoft.com/en-us/library/system.drawing.image_members(v=vs.100).aspx

    public class DNImage
    {
        public double ImageOptionRotate = 0;
        /// <summary>
        /// -1 means "not set": every int option below is sent to ImageResizer only when it is zero
        /// or more.
        /// </summary>
        public int ImageOptionMaxHeight = -1;
        public int ImageOptionMaxWidth = -1;
        public int ImageOptionHeight = -1;
        public int ImageOptionWidth = -1;
        public int ImageOptionQuality = -1;
        public int ImageOptionScaleMode = -1;
        public int ImageOptionFitMode = -1;
        public string ImageOptionFormat = "";

        /// <summary>
        /// The crop values take effect only after SetCrop raises this flag, so the -1 defaults are
        /// never sent.
        /// </summary>
        private bool _imageOptionCropped;
        private float _imageOptionCropLeft = -1;
        private float _imageOptionCropTop = -1;
        private float _imageOptionCropRight = -1;
        private float _imageOptionCropBottom = -1;

        /// <summary>
        /// Returns the pixel size as "width,height" with no spaces, for example "640,480".
        /// </summary>
        public string PictureSize(byte[] imageData)
        {
            using (var ms = new MemoryStream(imageData))
            {
                using (var img = new Bitmap(ms))
                {
                    var width = img.Width;
                    var height = img.Height;
                    return $"{width},{height}";
                }
            }
        }

        public void PictureSizeInt(byte[] imageData, out int width, out int height)
        {
            using (var ms = new MemoryStream(imageData))
            {
                using (var img = new Bitmap(ms))
                {
                    width = img.Width;
                    height = img.Height;
                }
            }
        }

        public DNEnumImageFormat PictureType(byte[] imageData)
        {
            using (var ms = new MemoryStream(imageData))
            {
                // RawFormat is the encoding the bytes were stored in, not the in-memory pixel
                // format, and it is mapped to the library enum by ToDNImageFormat.
                using (var img = Image.FromStream(ms))
                {
                    return img.RawFormat.ToDNImageFormat();
                }
            }
        }

        public byte[] ConvertPictureFormat(byte[] imageData, DNEnumImageFormat format)
        {
            using (var ms = new MemoryStream(imageData))
            {
                using (var img = new Bitmap(ms))
                {
                    using (var msConvert = new MemoryStream())
                    {
                        var imageFormat = ImageFormat.Bmp;
                        // BMP uses ImageFormat.Bmp directly; every other value goes through
                        // ToImageFormat.
                        if (format != DNEnumImageFormat.BMP)
                            imageFormat = format.ToImageFormat();
                        img.Save(msConvert, imageFormat);
                        // An encoder that writes nothing produces null rather than an empty array.
                        if (msConvert.Length <= 0) return null;
                        var data = msConvert.ToArray();
                        return data;
                    }
                }
            }
        }

        /// <summary>
        /// Works like ConvertPictureFormat, except the pixels are first composited over an opaque
        /// colour given as red, green and blue components from 0 to 255; Color.FromArgb throws for
        /// values outside that range.
        /// </summary>
        public byte[] ConvertPictureFormatReplaceTransparency(byte[] imageData, DNEnumImageFormat format,
            int backgroundRed, int backgroundGreen, int backgroundBlue)
        {
            using (var ms = new MemoryStream(imageData))
            {
                using (var img = new Bitmap(ms))
                {
                    using (var msConvert = new MemoryStream())
                    {
                        var imageFormat = ImageFormat.Bmp;
                        if (format != DNEnumImageFormat.BMP)
                            imageFormat = format.ToImageFormat();

                        var background = Color.FromArgb(backgroundRed, backgroundGreen, backgroundBlue);

                        using (var img2 = ReplaceTransparency(img, background))
                        {
                            img2.Save(msConvert, imageFormat);
                            if (msConvert.Length <= 0) return null;
                            var data = msConvert.ToArray();
                            return data;
                        }
                    }
                }
            }
        }

        // To fix this problem, we need to create a new bitmap and draw the existing image on top it to make sure no pixels have a 0% alpha.
        private Bitmap ReplaceTransparency(Bitmap bitmap, Color background)
        {
            if (bitmap == null)
                throw new ArgumentNullException("bitmap");

            // A 24bpp RGB bitmap has no alpha channel, so the result cannot keep any transparency;
            // the caller owns the returned bitmap and must dispose it.
            var outputImage = new Bitmap(bitmap.Size.Width, bitmap.Size.Height, PixelFormat.Format24bppRgb);
            using (var graphics = Graphics.FromImage(outputImage))
            {
                // Clear fills every pixel with the background first; SourceOver then blends each
                // source pixel over it by its alpha, so a fully transparent pixel shows the
                // background and a half-transparent one mixes with it.
                graphics.Clear(background);
                graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
                graphics.DrawImage(bitmap, 0, 0);
            }
            return outputImage;
        }

        // Imposta la regione di ritaglio delle immagini.

        public void SetCrop(float left, float top, float right, float bottom)
        {
            _imageOptionCropLeft = left;
            _imageOptionCropTop = top;
            _imageOptionCropRight = right;
            _imageOptionCropBottom = bottom;
            _imageOptionCropped = true;
        }

        /// <summary>
        /// Reads the whole file into memory and applies the same option fields as
        /// ApplyImageOptionsTransformation.
        /// </summary>
        public byte[] ApplyImageOptionsTransformationFromFile(string filePath)
        {
            var imageData = File.ReadAllBytes(filePath);
            return ApplyImageOptionsTransformation(imageData);
        }

        public byte[] ApplyImageOptionsTransformation(byte[] imageData)
        {
            using (var msInput = new MemoryStream(imageData))
            {
                using (var msOutput = new MemoryStream())
                {
                    var s = new ResizeSettings();

                    if (ImageOptionHeight >= 0)
                        s.Height = ImageOptionHeight;
                    if (ImageOptionWidth >= 0)
                        s.Width = ImageOptionWidth;
                    if (ImageOptionQuality >= 0)
                        s.Quality = ImageOptionQuality;
                    if (ImageOptionMaxHeight >= 0)
                        s.MaxHeight = ImageOptionMaxHeight;
                    if (ImageOptionMaxWidth >= 0)
                        s.MaxWidth = ImageOptionMaxWidth;
                    // Any non-zero angle is sent, positive or negative; only exactly zero leaves
                    // rotation out.
                    if (Math.Abs(ImageOptionRotate) > 0)
                        s.Rotate = ImageOptionRotate;

                    if (!String.IsNullOrEmpty(ImageOptionFormat))
                        s.Format = ImageOptionFormat;

                    if (ImageOptionScaleMode >= 0)
                    {
                        var scaleMode = ImageOptionScaleMode.ConvertToStringToEnum<int, ScaleMode>();
                        s.Scale = scaleMode;
                    }

                    if (ImageOptionFitMode >= 0)
                    {
                        var fitMode = ImageOptionFitMode.ConvertToStringToEnum<int, FitMode>();
                        s.Mode = fitMode;
                    }

                    if (_imageOptionCropped)
                    {
                        s.CropTopLeft = new PointF(_imageOptionCropLeft, _imageOptionCropTop);
                        s.CropBottomRight = new PointF(_imageOptionCropRight, _imageOptionCropBottom);
                    }

                    // Build reads the encoded input from msInput and writes the transformed,
                    // re-encoded image into msOutput using only the settings set above.
                    ImageBuilder.Current.Build(msInput, msOutput, s);
                    var length = msOutput.Length;

                    if (length <= 0) return null;

                    // GetBuffer returns the stream's whole internal array, which can be longer
                    // than the data written, so only the first length bytes are copied. For
                    // example, 10,000 bytes written into a buffer that has grown to 16,384 bytes
                    // give a 10,000-byte result.
                    var imageResizeData = msOutput.GetBuffer();
                    var imageResize = new byte[length];
                    Array.Copy(imageResizeData, 0, imageResize, 0, length);
                    return imageResize;
                }
            }
        }
    }
}
