// Stand-in for the ImageResizer package (no registry serves it): only the members that
// BrasaTec.Common's DNImage uses, doing the work on System.Drawing.
using System.Drawing;

namespace ImageResizer
{
    /// <summary>Whether the image may be made smaller, larger, or both.</summary>
    public enum ScaleMode
    {
        /// <summary>Only shrinks; a smaller image keeps its size.</summary>
        DownscaleOnly = 0,
        /// <summary>Only enlarges; a larger image keeps its size.</summary>
        UpscaleOnly = 1,
        Both = 2,
        /// <summary>Never enlarges the image, but pads the canvas to the requested size.</summary>
        UpscaleCanvas = 3
    }

    /// <summary>How the image fits the requested width and height.</summary>
    public enum FitMode
    {
        /// <summary>Pad when both width and height are given, else Max.</summary>
        None = 0,
        /// <summary>Fits inside the box, keeping the aspect ratio.</summary>
        Max = 1,
        /// <summary>Fits inside the box and pads the rest of it.</summary>
        Pad = 2,
        /// <summary>Fills the box and crops what falls outside it.</summary>
        Crop = 3,
        /// <summary>Content-aware resizing; done here as Stretch.</summary>
        Carve = 4,
        /// <summary>Fills the box, ignoring the aspect ratio.</summary>
        Stretch = 5
    }

    /// <summary>
    /// The resize instructions; -1 leaves a size unset. CropTopLeft and CropBottomRight are pixel
    /// corners of the source; left empty, nothing is cropped.
    /// </summary>
    public class ResizeSettings
    {
        public int Width = -1;
        public int Height = -1;
        public int MaxWidth = -1;
        public int MaxHeight = -1;
        public int Quality = 90;
        public double Rotate;
        /// <summary>Output format by extension (jpg, png, gif, bmp, tif); null keeps the source's.</summary>
        public string Format;
        public ScaleMode Scale = ScaleMode.DownscaleOnly;
        public FitMode Mode = FitMode.None;
        public PointF CropTopLeft = PointF.Empty;
        public PointF CropBottomRight = PointF.Empty;
    }
}
