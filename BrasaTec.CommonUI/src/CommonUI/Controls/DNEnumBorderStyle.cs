using System.Windows.Controls;

namespace BrasaTec.CommonUI.Controls
{
    /// <summary>Specifies the border style for a control.</summary>
    /*-----------------------------------------------------------------------------------------*/
    public enum DNEnumBorderStyle
    {
        /// <summary>A borderless control.</summary>
        None = 0,

        /// <summary>A single-line border.</summary>
        FixedSingle = 1,

        /// <summary>A three-dimensional border.</summary>
        Fixed3D = 2
    }
    /*-----------------------------------------------------------------------------------------*/
}
