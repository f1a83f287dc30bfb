using System.Diagnostics;

namespace BrasaTec.Common.FileIO
{
    internal static class Extensions
    {
        #region class FileVersionInfo Extension
        public static bool SameVersionMajorMinorBuild(this FileVersionInfo file, FileVersionInfo compareTo)
        {
            return (file.FileMajorPart == compareTo.FileMajorPart && file.FileMinorPart == compareTo.FileMinorPart && file.FileBuildPart == compareTo.FileBuildPart);
        }

        #endregion

        #region string.GetChildPath() extensions to IoUtil.GetChildPath ....... convenience only

        /// <summary>
        /// Returns an absolute path for a child of the given directory. NOTE: The file or directory does not need to exist
        /// </summary>
        /// <param name="directoryPath"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string GetChildPath(this string directoryPath, string filename)
        {
            // If the child does not exist, the combined path comes back unchanged and is absolute
            // only when directoryPath is.
            return IoUtil.GetChildPath(directoryPath, filename);
        }

        public static string NormalizePath(this string path)
        {
            return IoUtil.NormalizePath(path);
        }

        /// <summary>
        /// Return a normalized path derived from the filePath argument.
        /// The basepath is set to the direcotyPath argument. MUST NOT CONTAIN FILENAME.
        /// The relativePath includes the subdirectory paths and filename.
        /// http://stackoverflow.com/questions/56002/uri-to-return-to-same-page
        /// http://stackoverflow.com/questions/275689/how-to-get-relative-path-from-absolute-path
        /// </summary>
        /// <param name="directoryPath">Path only. Must not include filename.</param>
        /// <param name="filePath">The full-path for the file.</param>
        /// <returns></returns>
        public static string NormalizedChildPath(this string directoryPath, string filePath)
        {
            // Argument order flips here: the receiver is the directory. Only the file name of
            // filePath is kept, so any subdirectories in it are dropped.
            return IoUtil.GetNormalizedChildPath(filePath, directoryPath);
        }

        #endregion
    }
}
