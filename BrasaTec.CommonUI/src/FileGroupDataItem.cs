using System.IO;

namespace BrasaTec
{
    /// <summary>
    /// Represents one single data blob in the file group.
    /// </summary>
    internal class FileGroupDataItem
    {
        /// <summary>
        /// The file name (no path).
        /// </summary>
        public string FileName;

        /// <summary>
        /// The actual file stream.
        /// </summary>
        internal MemoryStream FileStream;

        public byte[] GetData()
        {
            // Null when there is no stream; ToArray still returns the bytes even after the stream
            // is closed.
            return FileStream?.ToArray();
        }

        internal void CloseFileStream()
        {
            // Any error on close is ignored, so cleanup never throws.
            try
            {
                FileStream?.Close();
            }
            catch
            {
            }
            // Cleared even if Close failed, so GetData returns null afterwards.
            FileStream = null;
        }
    }
}
