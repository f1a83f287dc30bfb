namespace BrasaTec.CommonUI.Controls
{
    /// <summary>Mirrors System.Drawing.ContentAlignment, name for name and value for value; converted by name.</summary>
    /*-----------------------------------------------------------------------------------------*/
    public enum DNEnumContentAlignment
    {
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 4,
        MiddleLeft = 16,
        MiddleCenter = 32,
        MiddleRight = 64,
        BottomLeft = 256,
        BottomCenter = 512,
        BottomRight = 1024
    }
    /*-----------------------------------------------------------------------------------------*/
}
