namespace BrasaTec.CommonUI.Controls
{
    /// <summary>Specifies how a component is aligned horizontally within its parent container.</summary>
    /*-----------------------------------------------------------------------------------------*/
    public enum DNEnumHorizontalAlignmentWPF
    {
        /// <summary>Aligned to the left.</summary>
        Left = 0,

        /// <summary>Aligned in the center.</summary>
        Center = 1,

        /// <summary>Aligned to the right.</summary>
        Right = 2,

        /// <summary>Stretched.</summary>
        Stretch = 3
    }
    /*-----------------------------------------------------------------------------------------*/
}
