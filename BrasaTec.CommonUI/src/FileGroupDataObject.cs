using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Windows.Forms;
using ComDataObject = System.Runtime.InteropServices.ComTypes.IDataObject;
using IDataObject = System.Windows.Forms.IDataObject;

namespace BrasaTec.Common
{
    /// <summary>
    /// Reads a drop of virtual files: the names that the FILEGROUPDESCRIPTOR lists (wide or ANSI)
    /// and one content stream per listed file. A format that is absent gives an empty array.
    /// </summary>
    public class FileGroupDataObject
    {
        // FILEDESCRIPTOR: 72 bytes of flags, sizes, attributes and times, then the MAX_PATH name.
        private const int NameOffset = 72;
        private const int MaxPath = 260;

        private readonly IDataObject _data;

        public FileGroupDataObject(IDataObject data)
        {
            _data = data;
        }

        /// <summary>
        /// "FileGroupDescriptorW" and "FileGroupDescriptor" give the file names (string[]),
        /// "FileContents" the contents (MemoryStream[]); any other format is read as it stands.
        /// </summary>
        public object GetData(string format)
        {
            switch (format)
            {
                case "FileGroupDescriptorW":
                    return ReadFileNames(format, Encoding.Unicode, 2);
                case "FileGroupDescriptor":
                    return ReadFileNames(format, Encoding.Default, 1);
                case "FileContents":
                    return ReadFileContents();
                default:
                    return _data.GetData(format, true);
            }
        }

        private string[] ReadFileNames(string format, Encoding encoding, int charSize)
        {
            var names = new List<string>();
            var descriptor = (_data.GetData(format, true) as MemoryStream)?.ToArray();
            if (descriptor == null || descriptor.Length < 4) return names.ToArray();

            var count = BitConverter.ToInt32(descriptor, 0);
            var descriptorSize = NameOffset + MaxPath * charSize;
            for (var i = 0; i < count && 4 + (i + 1) * descriptorSize <= descriptor.Length; i++)
            {
                var name = encoding.GetString(descriptor, 4 + i * descriptorSize + NameOffset, MaxPath * charSize);
                var end = name.IndexOf('\0');
                names.Add(end < 0 ? name : name.Substring(0, end));
            }
            return names.ToArray();
        }

        private MemoryStream[] ReadFileContents()
        {
            var count = ((string[])GetData("FileGroupDescriptorW")).Length;
            if (count == 0) count = ((string[])GetData("FileGroupDescriptor")).Length;

            // A COM source hands out each file's contents by its index in the descriptor.
            var streams = new MemoryStream[count];
            for (var i = 0; i < count; i++)
            {
                streams[i] = ReadComFileContents(i);
                if (streams[i] == null) break;
            }
            if (count > 0 && streams[count - 1] != null) return streams;

            // Otherwise the data object holds the contents itself.
            switch (_data.GetData("FileContents", true))
            {
                case MemoryStream[] own:
                    return own;
                case MemoryStream single:
                    return new[] { single };
                default:
                    return new MemoryStream[0];
            }
        }

        private MemoryStream ReadComFileContents(int index)
        {
            if (!(_data is ComDataObject com)) return null;
            var format = new FORMATETC
            {
                cfFormat = (short)DataFormats.GetFormat("FileContents").Id,
                dwAspect = DVASPECT.DVASPECT_CONTENT,
                lindex = index,
                ptd = IntPtr.Zero,
                tymed = TYMED.TYMED_ISTREAM
            };
            try
            {
                com.GetData(ref format, out var medium);
                try
                {
                    var stream = (IStream)Marshal.GetObjectForIUnknown(medium.unionmember);
                    stream.Stat(out var stat, 1); // STATFLAG_NONAME
                    var buffer = new byte[stat.cbSize];
                    stream.Read(buffer, buffer.Length, IntPtr.Zero);
                    Marshal.ReleaseComObject(stream);
                    return new MemoryStream(buffer);
                }
                finally
                {
                    Marshal.Release(medium.unionmember);
                }
            }
            catch (Exception)
            {
                // The data object does not offer the contents by index.
                return null;
            }
        }
    }
}
