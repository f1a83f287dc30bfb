/*
 * Declares four enums whose member names and numeric values match FileMode, FileAccess, FileShare
 * and SeekOrigin one for one.
 */
namespace BrasaTec.Common.IO
{
    // Mirrors of System.IO's enums, converted by name through ConvertEnumToEnum.

    public enum DNEnumFileMode
    {
        CreateNew = 1,
        Create = 2,
        Open = 3,
        OpenOrCreate = 4,
        Truncate = 5,
        Append = 6
    }

    public enum DNEnumFileAccess
    {
        Read = 1,
        Write = 2,
        ReadWrite = 3
    }

    /// <summary>
    /// Flags allows share modes to be combined, for example Read | Delete gives 5, and ReadWrite
    /// equals Read | Write (1 | 2 = 3).
    /// </summary>
    [System.Flags]
    public enum DNEnumFileShare
    {
        None = 0,
        Read = 1,
        Write = 2,
        ReadWrite = 3,
        Delete = 4,
        Inheritable = 16
    }

    public enum DNEnumSeekOrigin
    {
        Begin = 0,
        Current = 1,
        End = 2
    }
}
