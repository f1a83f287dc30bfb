/*
 * Wraps one FileInfo, set through SetPath or the internal constructor, and at most one open
 * FileStream on that path. Open converts the library's mode, access and share enums to FileMode,
 * FileAccess and FileShare and opens the stream. The read, write, seek, position and length
 * members then act on that stream and need Open to have succeeded first, while StreamOpen and the
 * Can* members return false when no stream is open. Close releases the stream and is also called
 * by the finalizer and by DeleteFile.
 */
using System;
using System.IO;
using BrasaTec.Common.Extension;

namespace BrasaTec.Common.IO
{
    // Wrapper per gli aspetti relativi a file fisici su filesystem.

    // Classe FileInfo:
    // http://msdn.microsoft.com/en-us/library/system.io.fileinfo_members.aspx

    public class DNFile
    {
        private FileInfo _fi;
        private FileStream _fileStream;

        public DNFile()
        {
        }

        internal DNFile(FileInfo info)
        {
            _fi = info;
        }

        /// <summary>
        /// Close checks for null and swallows exceptions, so running it here after an explicit
        /// Close does no harm.
        /// </summary>
        ~DNFile()
        {
            Close();
        }

        /// <summary>
        /// Replaces only the FileInfo; a stream opened on the earlier path stays in _fileStream,
        /// and the stream members keep using it.
        /// </summary>
        public bool SetPath(string path)
        {
            _fi = new FileInfo(path);

            return true;
        }

        public bool Exists
        {
            get { return _fi.Exists; }
        }

        public string FullName
        {
            get { return _fi.FullName; }
        }

        public string Name
        {
            get { return _fi.Name; }
        }

        public string Extension
        {
            get { return _fi.Extension; }
        }

        public long Length
        {
            // FileInfo caches its data on first access, and only DeleteFile calls Refresh, so
            // after writing through the stream this can be out of date; StreamLength reads the
            // live stream instead.
            get { return _fi.Length; }
        }

        public bool IsReadOnly
        {
            get { return _fi.IsReadOnly; }
        }

        public DirectoryInfo Directory
        {
            get { return _fi.Directory; }
        }

        public string DirectoryName
        {
            get { return _fi.DirectoryName; }
        }

        public string CreationTimeValue
        {
            get { return _fi.CreationTime.ToString("yyyy/MM/dd HH:mm:ss"); }
        }

        public string LastAccessTime
        {
            get { return _fi.LastAccessTime.ToString("yyyy/MM/dd HH:mm:ss"); }
        }

        public string LastWriteTime
        {
            get { return _fi.LastWriteTime.ToString("yyyy/MM/dd HH:mm:ss"); }
        }

        public bool StreamOpen
        {
            get { return _fileStream != null; }
        }

        public bool CanRead
        {
            get { return _fileStream != null && _fileStream.CanRead; }
        }

        public bool CanSeek
        {
            get { return _fileStream != null && _fileStream.CanSeek; }
        }

        public bool CanWrite
        {
            get { return _fileStream != null && _fileStream.CanWrite; }
        }

        public long StreamLength
        {
            get { return _fileStream.Length; }
        }

        public long Position
        {
            get { return _fileStream.Position; }
        }

        public void SetPosition(long position)
        {
            _fileStream.Position = position;
        }

        public void SetIsReadOnly(bool isReadOnly)
        {
            _fi.IsReadOnly = isReadOnly;
        }

        public bool Open(DNEnumFileMode mode, DNEnumFileAccess access, DNEnumFileShare share)
        {
            try
            {
                var mode2 = mode.ConvertEnumToEnum<DNEnumFileMode, FileMode>();
                var access2 = access.ConvertEnumToEnum<DNEnumFileAccess, FileAccess>();
                var share2 = share.ConvertEnumToEnum<DNEnumFileShare, FileShare>();
                _fileStream = new FileStream(FullName, mode2, access2, share2);
                return true;
            }
            catch (Exception)
            {
                // On failure any stream left in the field is closed and cleared, so StreamOpen
                // reads false; the exception then reaches the caller instead of a false result.
                if (_fileStream != null) _fileStream.Close();
                _fileStream = null;
                throw;
            }
        }

        /// <summary>
        /// When flushToDisk is true, the OS buffers are also written through to the device. Any
        /// failure is swallowed and reported as false, and having no open stream counts as success.
        /// </summary>
        public bool Flush(bool flushToDisk)
        {
            try
            {
                if (_fileStream != null) _fileStream.Flush(flushToDisk);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public void Close()
        {
            try
            {
                // Exceptions raised while closing are ignored, and the field is always cleared, so
                // Close can be called any number of times.
                if (_fileStream != null) _fileStream.Close();
            }
            catch (Exception)
            {
            }
            _fileStream = null;
        }

        public byte[] ReadBytes(int offset, int count)
        {
            // offset is a position in the returned array, not in the file, so the array holds offset
            // zero bytes before the count read. Reading starts at the current Position, and a short
            // read leaves the rest of the array zero.
            var result = new byte[offset + count];
            _fileStream.Read(result, offset, count);
            return result;
        }

        public void WriteBytes(byte[] data, int offset, int count)
        {
            _fileStream.Write(data, offset, count);
        }

        public void Seek(long offset, DNEnumSeekOrigin origin)
        {
            // The offset is taken relative to the converted origin, so Seek(-4, end) moves to four
            // bytes before the end; the new position is not returned, so read Position to get it.
            var origin2 = origin.ConvertEnumToEnum<DNEnumSeekOrigin, SeekOrigin>();
            _fileStream.Seek(offset, origin2);
        }

        /// <summary>
        /// Returns false only when the file is missing. The open stream is closed first, and
        /// ReadOnly is cleared, so that neither one blocks Delete; Refresh reloads the cached state
        /// after the attribute change.
        /// </summary>
        public bool DeleteFile()
        {
            if (!_fi.Exists) return false;

            Close();
            _fi.IsReadOnly = false;
            _fi.Refresh();
            _fi.Delete();
            return true;
        }

        public bool MoveTo(string destDirName)
        {
            _fi.MoveTo(destDirName);
            return true;
        }

        public bool CopyTo(string destFileName)
        {
            // Passing true overwrites any existing file at destFileName.
            _fi.CopyTo(destFileName, true);
            return true;
        }
    }
}
