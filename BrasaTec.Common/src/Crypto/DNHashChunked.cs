/*
 * Builds one hash step by step: an Init method picks CRC32, MD5, SHA-1, SHA-256 or SHA-512, with
 * the SHA classes chosen by a FIPS probe made at construction. AddData feeds blocks in order, and
 * AddFinalData or AddFile finishes the hash. GetChecksum then returns it as lowercase hex. The
 * compression classes use one instance per file this way.
 */
using System.IO;
using System.Security.Cryptography;

namespace BrasaTec.Common.Crypto
{
    public class DNHashChunked
    {
        /// <summary>
        /// Null until an Init method runs, and every other member dereferences it, so an Init call
        /// must come first.
        /// </summary>
        internal HashAlgorithm Algorithm;
        readonly bool _fipsIsEnabled;

        public DNHashChunked()
        {
            var fIps = new FIPS140();
            _fipsIsEnabled = fIps.FIPSIsEnabled();
        }

        public string GetChecksum()
        {
            // Hash is set only after a final block, so call this after AddFinalData or AddFile.
            return System.BitConverter.ToString(Algorithm.Hash)
                                      .Replace("-", string.Empty)
                                      .ToLowerInvariant();
        }

        public bool AddFile(string filePath)
        {
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // For the CRC32 type the file is read into one array the size of the file and
                // finished in a single step; other algorithms use ComputeHash on the stream. Both
                // paths finish the hash.
                if (Algorithm.GetType() == typeof(CRC32))
                {
                    var data = new byte[fileStream.Length];
                    var read = fileStream.Read(data, 0, data.Length);
                    Algorithm.TransformFinalBlock(data, 0, read);
                }
                else
                {
                    Algorithm.ComputeHash(fileStream);
                }
                return true;
            }
        }

        public void AddData(byte[] data)
        {
            Algorithm.TransformBlock(data, 0, data.Length, null, 0);
        }

        internal void AddData(byte[] data, int offset, int count)
        {
            Algorithm.TransformBlock(data, offset, count, null, 0);
        }

        public void AddFinalData(byte[] data)
        {
            Algorithm.TransformFinalBlock(data, 0, data.Length);
        }

        internal void AddFinalData(byte[] data, int offset, int count)
        {
            Algorithm.TransformFinalBlock(data, offset, count);
        }

        public void InitCRC32()
        {
            Algorithm = new CRC32();
        }

        public void InitMD5()
        {
            Algorithm = MD5.Create();
        }

        public void InitSHA1()
        {
            Algorithm =_fipsIsEnabled ? (HashAlgorithm)new SHA1CryptoServiceProvider() : (HashAlgorithm)new SHA1Managed();
        }

        public void InitSHA256()
        {
            Algorithm = _fipsIsEnabled ? (HashAlgorithm)new SHA256CryptoServiceProvider() : (HashAlgorithm)new SHA256Managed();
        }

        public void InitSHA512()
        {
            Algorithm = _fipsIsEnabled ? (HashAlgorithm)new SHA512CryptoServiceProvider() : (HashAlgorithm)new SHA512Managed();
        }
    }
}
