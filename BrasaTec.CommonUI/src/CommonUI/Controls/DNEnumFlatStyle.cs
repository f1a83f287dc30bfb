namespace BrasaTec.CommonUI.Controls
{
    /// <summary>Specifies the flat style appearance for a control.</summary>
    /*-----------------------------------------------------------------------------------------*/
    public enum DNEnumFlatStyle
    {
        /// <summary>A flat control.</summary>
        Flat = 0,

        /// <summary>A control that appears flat until the mouse pointer moves over it, then appears three-dimensional.</summary>
        Popup = 1,

        /// <summary>A control that appears three-dimensional.</summary>
        Standard = 2,

        /// <summary>A control whose appearance is determined by the operating system.</summary>
        System = 3

    }
    /*-----------------------------------------------------------------------------------------*/
    /*-----------------------------------------------------------------------------------------*/
}
