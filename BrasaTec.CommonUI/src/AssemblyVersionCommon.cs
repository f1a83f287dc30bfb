using System;

namespace BrasaTec.CommonSup
{
    /// <summary>
    /// The version the BrasaTec assemblies share, given as major, minor and build.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class AssemblyVersionCommonAttribute : Attribute
    {
        public AssemblyVersionCommonAttribute(int major, int minor, int build)
        {
            Version = new Version(major, minor, build);
        }

        public Version Version { get; }
    }
}
