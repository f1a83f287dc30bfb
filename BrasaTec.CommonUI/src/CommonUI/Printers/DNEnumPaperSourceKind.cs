/*
 * A single enum with no behaviour of its own, in which each paper source kind is pinned to an
 * explicit number.
 */
namespace BrasaTec.CommonUI.Printers
{
    /// <summary>Mirrors System.Drawing.Printing.PaperSourceKind, name for name and value for value; converted by name.</summary>
    /*-----------------------------------------------------------------------------------------*/
    public enum DNEnumPaperSourceKind
    {
        Upper = 1,
        Lower = 2,
        Middle = 3,
        Manual = 4,
        Envelope = 5,
        ManualFeed = 6,
        AutomaticFeed = 7,
        TractorFeed = 8,
        SmallFormat = 9,
        LargeFormat = 10,
        LargeCapacity = 11,
        /// <summary>
        /// Values 12 and 13 have no member here, so a number cast from either prints as the bare
        /// number.
        /// </summary>
        Cassette = 14,
        FormSource = 15,
        Custom = 257
    }
    /*-----------------------------------------------------------------------------------------*/
}
