// Stand-in for the ImageResizer package (no registry serves it): crop, rotate, resize and encode
// with System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace ImageResizer
{
    public class ImageBuilder
    {
        public static ImageBuilder Current { get; } = new ImageBuilder();

        /// <summary>Reads an image from source, applies the settings and writes it to dest.</summary>
        public void Build(Stream source, Stream dest, ResizeSettings settings)
        {
            using (var input = Image.FromStream(source))
            using (var cropped = Crop(input, settings))
            using (var rotated = Rotate(cropped, settings.Rotate))
            using (var output = Resize(rotated, settings))
            {
                Save(output, OutputFormat(settings.Format, input.RawFormat), settings.Quality, dest);
            }
        }

        static Bitmap Crop(Image image, ResizeSettings s)
        {
            var area = new RectangleF(0, 0, image.Width, image.Height);
            // The crop corners are used here as plain source coordinates, so a bottom-right corner
            // at or below zero makes an empty area that the next check rejects. ImageResizer
            // instead reads such a corner as an offset from the image's bottom-right edge.
            if (s.CropTopLeft != PointF.Empty || s.CropBottomRight != PointF.Empty)
                area.Intersect(RectangleF.FromLTRB(s.CropTopLeft.X, s.CropTopLeft.Y, s.CropBottomRight.X, s.CropBottomRight.Y));
            if (area.Width < 1 || area.Height < 1)
                throw new ArgumentException("The crop area holds no pixels of the image.");
            return Draw(image, (int)area.Width, (int)area.Height,
                new RectangleF(0, 0, area.Width, area.Height), area);
        }

        static Bitmap Rotate(Bitmap image, double degrees)
        {
            var radians = degrees * Math.PI / 180;
            var cos = Math.Abs(Math.Cos(radians));
            var sin = Math.Abs(Math.Sin(radians));
            var width = (int)Math.Round(image.Width * cos + image.Height * sin);
            var height = (int)Math.Round(image.Width * sin + image.Height * cos);
            var result = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.TranslateTransform(width / 2f, height / 2f);
                g.RotateTransform((float)degrees);
                g.DrawImage(image, -image.Width / 2f, -image.Height / 2f, image.Width, image.Height);
            }
            return result;
        }

        static Bitmap Resize(Bitmap image, ResizeSettings s)
        {
            var width = s.Width > 0 ? s.Width : -1;
            var height = s.Height > 0 ? s.Height : -1;
            var mode = s.Mode;
            if (mode == FitMode.None)
                mode = width > 0 && height > 0 ? FitMode.Pad : FitMode.Max;

            // A missing side follows the image's aspect ratio; with neither, the box is the image.
            double aspect = (double)image.Width / image.Height;
            if (width < 0 && height < 0) { width = image.Width; height = image.Height; }
            else if (width < 0) width = (int)Math.Round(height * aspect);
            else if (height < 0) height = (int)Math.Round(width / aspect);

            // The box never exceeds MaxWidth and MaxHeight; it shrinks keeping its own proportions.
            var bound = 1.0;
            if (s.MaxWidth > 0) bound = Math.Min(bound, (double)s.MaxWidth / width);
            if (s.MaxHeight > 0) bound = Math.Min(bound, (double)s.MaxHeight / height);
            width = Math.Max(1, (int)Math.Round(width * bound));
            height = Math.Max(1, (int)Math.Round(height * bound));

            var scaleX = (double)width / image.Width;
            var scaleY = (double)height / image.Height;
            var fit = Math.Min(scaleX, scaleY);
            var fill = Math.Max(scaleX, scaleY);
            var source = new RectangleF(0, 0, image.Width, image.Height);
            double drawScaleX = fit, drawScaleY = fit;
            int canvasWidth = width, canvasHeight = height;
            switch (mode)
            {
                case FitMode.Max:
                    canvasWidth = (int)Math.Round(image.Width * fit);
                    canvasHeight = (int)Math.Round(image.Height * fit);
                    break;
                case FitMode.Crop:
                    drawScaleX = drawScaleY = fill;
                    source = new RectangleF((float)((image.Width - width / fill) / 2), (float)((image.Height - height / fill) / 2),
                        (float)(width / fill), (float)(height / fill));
                    break;
                case FitMode.Carve:
                case FitMode.Stretch:
                    drawScaleX = scaleX;
                    drawScaleY = scaleY;
                    break;
            }

            // The scale mode undoes a resize in the direction it forbids: the image keeps its
            // size and the canvas follows it, except with UpscaleCanvas, which keeps the canvas.
            var grows = drawScaleX > 1 || drawScaleY > 1;
            var shrinks = drawScaleX < 1 || drawScaleY < 1;
            if ((grows && s.Scale != ScaleMode.Both && s.Scale != ScaleMode.UpscaleOnly) || (shrinks && s.Scale == ScaleMode.UpscaleOnly))
            {
                drawScaleX = drawScaleY = 1;
                source = new RectangleF(0, 0, image.Width, image.Height);
                if (s.Scale != ScaleMode.UpscaleCanvas || shrinks)
                {
                    canvasWidth = image.Width;
                    canvasHeight = image.Height;
                }
            }

            var drawWidth = (float)(source.Width * drawScaleX);
            var drawHeight = (float)(source.Height * drawScaleY);
            var target = new RectangleF((canvasWidth - drawWidth) / 2, (canvasHeight - drawHeight) / 2, drawWidth, drawHeight);
            return Draw(image, canvasWidth, canvasHeight, target, source);
        }

        static Bitmap Draw(Image image, int width, int height, RectangleF target, RectangleF source)
        {
            var result = new Bitmap(Math.Max(1, width), Math.Max(1, height), PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(result))
            {
                g.Clear(Color.Transparent);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.DrawImage(image, target, source, GraphicsUnit.Pixel);
            }
            return result;
        }

        static ImageFormat OutputFormat(string format, ImageFormat sourceFormat)
        {
            switch ((format ?? "").Trim().TrimStart('.').ToLowerInvariant())
            {
                case "jpg": case "jpeg": case "jpe": return ImageFormat.Jpeg;
                case "png": return ImageFormat.Png;
                case "gif": return ImageFormat.Gif;
                case "bmp": return ImageFormat.Bmp;
                case "tif": case "tiff": return ImageFormat.Tiff;
                case "": break;
                default: throw new ArgumentException("Unknown output format " + format);
            }
            // The source's own format where an encoder has it, else PNG.
            return ImageCodecInfo.GetImageEncoders().Any(c => c.FormatID == sourceFormat.Guid) ? sourceFormat : ImageFormat.Png;
        }

        static void Save(Image image, ImageFormat format, int quality, Stream dest)
        {
            if (format.Guid != ImageFormat.Jpeg.Guid)
            {
                image.Save(dest, format);
                return;
            }
            var codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
            using (var parameters = new EncoderParameters(1))
            {
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)Math.Max(0, Math.Min(100, quality)));
                image.Save(dest, codec, parameters);
            }
        }
    }
}
