/*
 * Reports the version strings of the assembly that contains CoreAssembly, reading the file and
 * product versions from its file's version resource and the assembly version from its metadata.
 */
using System.Diagnostics;

namespace BrasaTec
{
    internal class CoreAssembly
    {
        internal string AssemblyFileVersion
        {
            get
            {
                try
                {
                    string assemblyPath = Reference.Location;
                    return FileVersionInfo.GetVersionInfo(assemblyPath).FileVersion;
                }
                catch
                {
                    // Any failure to read the file's version resource returns an empty string
                    // instead of throwing.
                    return string.Empty;
                }
            }
        }
        internal string AssemblyInformationalVersion
        {
            get
            {
                try
                {
                    string assemblyPath = Reference.Location;
                    return FileVersionInfo.GetVersionInfo(assemblyPath).ProductVersion;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Unlike the file-based properties, this has no fallback and reads no file on disk.
        /// </summary>
        internal System.Version AssemblyVersion => Reference.GetName().Version;
        internal System.Reflection.Assembly Reference => typeof(CoreAssembly).Assembly;
    }
}
