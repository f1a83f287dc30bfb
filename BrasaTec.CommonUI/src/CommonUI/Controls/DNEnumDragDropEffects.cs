namespace BrasaTec.CommonUI.Controls
{
    /// <summary>Represents the drag-and-drop effects options.</summary>
    /*-----------------------------------------------------------------------------------------*/
    public enum DNEnumDragDropEffects
    {
        /// <summary>The data will not be copied, moved, or linked.</summary>
        None = 0,

        /// <summary>The data will be copied.</summary>
        Copy = 1,

        /// <summary>The data will be moved.</summary>
        Move = 2,

        /// <summary>The data will be linked.</summary>
        Link = 4,

        /// <summary>
        /// The literal 0x80000000 does not fit in an int, so unchecked is required for the enum to
        /// compile. The stored value is int.MinValue, -2147483648, which makes Scroll the only
        /// negative member here. Any flag combined with it is negative too: Copy | Move | Scroll is
        /// 0x80000003, which is -2147483645.
        /// </summary>
        Scroll = unchecked((int)0x80000000),

        /// <summary>The data will be copied, moved, or linked.</summary>
        All = Copy | Move | Scroll,

    }
    /*-----------------------------------------------------------------------------------------*/
    /*-----------------------------------------------------------------------------------------*/
}
