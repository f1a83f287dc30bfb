namespace BrasaTec.CommonUI.Controls
{
    /// <summary>Specifies how an image is positioned within the bounds of its parent element.</summary>
    /*-----------------------------------------------------------------------------------------*/
    public enum DNEnumImageLayout
    {
        /// <summary>The image is placed in the upper-left corner of the dialog box's client area.</summary>
        None = 0,

        /// <summary>The image is replicated as necessary to fill the dialog box's client area.</summary>
        Tile = 1,

        /// <summary>The image is displayed in the center of the dialog box's client area</summary>
        Center = 2,

        /// <summary>The image is stretched to fit the client area of the dialog box.</summary>
        Stretch = 3,

        /// <summary>The image fills in the dialog box's client area while maintaining the aspect ratio.</summary>
        Zoom = 4,

    }
    /*-----------------------------------------------------------------------------------------*/
    /*-----------------------------------------------------------------------------------------*/
}
