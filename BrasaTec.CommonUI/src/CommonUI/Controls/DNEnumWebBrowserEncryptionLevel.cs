namespace BrasaTec.CommonUI.Controls
{
    /// <summary>Mirrors System.Windows.Forms.WebBrowserEncryptionLevel, name for name and value for value; converted by name.</summary>
    /*-----------------------------------------------------------------------------------------*/
    public enum DNEnumWebBrowserEncryptionLevel
    {
        Insecure = 0,
        Mixed = 1,
        Unknown = 2,
        Bit40 = 3,
        Bit56 = 4,
        Fortezza = 5,
        Bit128 = 6
    }
    /*-----------------------------------------------------------------------------------------*/
}
