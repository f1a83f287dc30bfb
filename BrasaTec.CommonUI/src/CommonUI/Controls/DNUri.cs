using System;

namespace BrasaTec.CommonUI.Controls
{
    public class DNUri
    {
        private Uri _value = null;

        public DNUri()
        {
        }
        internal DNUri(Uri obj) { _value = obj; }

        internal Uri Uri { get => _value; }

        /// <summary>
        /// Αρχικοποιεί το URI με βάση τη διεύθυνση του αρχείου (τοπικά στον Η/Υ)
        /// </summary>
        /// <param name="filePath"></param>
        public void FileUriFromFilePath(string filePath)
        {
            _value = new Uri("file:///" + filePath.Replace("\\", "/"));
        }
    }
}
