namespace BrasaTec.CommonUI.Controls
{
    /// <summary>Specifies the style information applied to text.</summary>
    /*-----------------------------------------------------------------------------------------*/
    public enum DNEnumFontStyle
    {
        /// <summary>Normal text.</summary>
        Regular = 0,

        /// <summary>Bold text.</summary>
        Bold = 1,

        /// <summary>Italic text.</summary>
        Italic = 2,

        /// <summary>Underlined text.</summary>
        Underline = 4,

        /// <summary>Text with a line through the middle.</summary>
        Strikeout = 8
    }
    /*-----------------------------------------------------------------------------------------*/
    /*-----------------------------------------------------------------------------------------*/
}
