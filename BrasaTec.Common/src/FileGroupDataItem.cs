using System.IO;

namespace BrasaTec.Common
{
    ///<summary>
    /// Data structure used to hold file group data
    ///</summary>
    internal class FileGroupDataItem
    {
        #region Internal Variables

        ///<summary>Path of the file item in zip</summary>
        public string FileName;

        ///<summary>Actual file stream contents</summary>
        internal MemoryStream FileStream;

        #endregion

        #region Internal Methods

        /// <summary>
        /// Gets the file data
        /// </summary>
        /// <returns>File data</returns>
        public byte[] GetData()
        {
            // Returns a copy of the whole stream, whatever its position, or null once the stream
            // is closed. ToArray still works on a closed MemoryStream, but this reference has been
            // cleared by then.
            return FileStream?.ToArray();
        }

        /// <summary>
        /// Closes the file stream
        /// </summary>
        internal void CloseFileStream()
        {
            // Failures on close are ignored so the reference is always cleared, and calling this
            // again is harmless.
            try
            {
                FileStream?.Close();
            }
            catch { }
            FileStream = null;
        }

        #endregion
    }
}
