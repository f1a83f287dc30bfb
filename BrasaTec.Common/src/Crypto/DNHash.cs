/*
 * Computes CRC32, MD5, SHA-1, SHA-256 and SHA-512 checksums of byte arrays, array ranges or files,
 * returning either the raw hash bytes or a lowercase hex string without separators. The
 * constructor probes FIPS mode once. Each SHA method then creates a fresh CryptoServiceProvider
 * implementation when the probe reported FIPS and a managed one otherwise, and disposes it after a
 * single use. String results go through the private GetChecksum and GetFileChecksum helpers or the
 * same BitConverter formatting written inline.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security.Cryptography;
using BrasaTec.Common.Extension;

#pragma warning disable 1591

namespace BrasaTec.Common.Crypto
{
    public class DNHash
    {
        readonly bool _fipsIsEnabled;

        public DNHash()
        {
            var fIps = new FIPS140();
            // The FIPS answer is fixed for the life of the instance, so a change in system policy
            // is seen only by new instances.
            _fipsIsEnabled = fIps.FIPSIsEnabled();
        }

        public string DoCRC32(byte[] data)
        {
            using (var crc32 = new CRC32())
            {
                crc32.Initialize();
                // TransformFinalBlock over the whole array both processes and finishes the hash,
                // so crc32.Hash can be read on the next line.
                crc32.TransformFinalBlock(data, 0, data.Length);
                // Worked example: hash bytes 0x0A and 0xFF become "0A-FF" from BitConverter,
                // "0AFF" once the dashes are removed, and "0aff" after lowercasing.
                var hash = BitConverter.ToString(crc32.Hash).Replace("-", string.Empty).ToLowerInvariant();
                return hash;
            }
        }

        public byte[] DoCRC32Binary(byte[] data)
        {
            using (var crc32 = new CRC32())
            {
                crc32.Initialize();
                crc32.TransformFinalBlock(data, 0, data.Length);
                // Returns the hash bytes as they are, with no hex formatting.
                var hash = crc32.Hash;
                return hash;
            }
        }

        public string DoCRC32File(string filePath)
        {
            // Streams the file through a 1 MiB buffer, so memory use does not depend on the file
            // size.
            var fileBlock = new byte[1024 * 1024];

            using (var crc32 = new CRC32())
            {
                using (var inputFileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // The first read happens before the loop, so an empty file still goes through
                    // one TransformBlock of zero bytes.
                    var dataRead = inputFileStream.Read(fileBlock, 0, fileBlock.Length);
                    crc32.Initialize();
                    do
                    {
                        crc32.TransformBlock(fileBlock, 0, dataRead, null, 0);
                        // Worked example: a 2.5 MiB file is transformed as blocks of 1 MiB, 1 MiB
                        // and 0.5 MiB, and the fourth read returns 0, which ends the loop.
                        dataRead = inputFileStream.Read(fileBlock, 0, fileBlock.Length);
                    } while (0 < dataRead);
                    // dataRead is 0 at this point, so the final block adds no bytes and only
                    // finishes the hash.
                    crc32.TransformFinalBlock(fileBlock, 0, dataRead);
                    var hash = BitConverter.ToString(crc32.Hash).Replace("-", string.Empty).ToLowerInvariant();
                    return hash;
                }
            }
        }

        [SuppressMessage("Microsoft.Security", "CA5354:Do Not Use SHA1", Justification = "Required")]
        public string DoMD5(byte[] data)
        {
            // MD5.Create is used whatever the FIPS probe returned.
            using (var md5Csp = MD5.Create())
            {
                return GetChecksum(md5Csp, data);
            }
        }

        /// <summary>
        /// Performs a MD5 checksum on the bytes
        /// </summary>
        /// <param name="data">The bytes</param>
        /// <returns>The hash in bytes</returns>
        public byte[] DoMD5Binary(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // The MD5 binary variant also ignores the FIPS probe.
            using (var md5Csp = MD5.Create())
            {
                // Create the hash value from the array of bytes.
                return md5Csp.ComputeHash(data);
            }
        }

        /// <summary>
        /// Performs a MD5 checksum on the file
        /// </summary>
        /// <param name="filePath">Path to the file.</param>
        /// <returns>Base16 MD5 Hash String</returns>
        [SuppressMessage("Microsoft.Security", "CA5354:Do Not Use SHA1", Justification = "Required")]
        [SuppressMessage("Microsoft.Naming", "CA1055:UriReturnValuesShouldNotBeStrings", Justification = "Required")]
        public string DoMD5File(string filePath)
        {
            if (filePath.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(filePath));

            using (var md5Csp = MD5.Create())
            {
                // GetFileChecksum streams the file, so a large file is never loaded whole.
                return GetFileChecksum(md5Csp, filePath);
            }
        }

        /// <summary>
        /// Performs a SHA1 checksum on the bytes
        /// </summary>
        /// <param name="data">The bytes</param>
        /// <returns>Base16 SHA1 Hash String</returns>
        public string DoSHA1(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // Casting both branches to HashAlgorithm gives the conditional a single type. The same
            // pattern picks the implementation in every SHA method below.
            using (HashAlgorithm sha1Csp = _fipsIsEnabled ? (HashAlgorithm)new SHA1CryptoServiceProvider() : (HashAlgorithm)new SHA1Managed())
            {
                return GetChecksum(sha1Csp, data);
            }
        }

        /// <summary>
        /// Performs a SHA1 checksum on the bytes
        /// </summary>
        /// <param name="data">The bytes</param>
        /// <returns>The hash in bytes</returns>
        public byte[] DoSHA1Binary(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            using (HashAlgorithm sha1Csp = _fipsIsEnabled ? (HashAlgorithm)new SHA1CryptoServiceProvider() : (HashAlgorithm)new SHA1Managed())
            {
                // Create the hash value from the array of bytes.
                return sha1Csp.ComputeHash(data);
            }
        }

        /// <summary>
        /// Performs a SHA1 checksum on the file
        /// </summary>
        /// <param name="filePath">Path to the file.</param>
        /// <returns>Base16 SHA1 Hash String</returns>
        [SuppressMessage("Microsoft.Naming", "CA1055:UriReturnValuesShouldNotBeStrings", Justification = "Required")]
        public string DoSHA1File(string filePath)
        {
            if (filePath.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(filePath));

            using (HashAlgorithm sha1Csp = _fipsIsEnabled ? (HashAlgorithm)new SHA1CryptoServiceProvider() : (HashAlgorithm)new SHA1Managed())
            {
                return GetFileChecksum(sha1Csp, filePath);
            }
        }

        /// <summary>
        /// Performs a SHA256 checksum on the file.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>
        /// Base16 SHA256 Hash String.
        /// </returns>
        public string DoSHA256(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // Hashes the whole array in memory; no file is opened.
            using (HashAlgorithm sha256Csp = _fipsIsEnabled ? (HashAlgorithm)new SHA256CryptoServiceProvider() : (HashAlgorithm)new SHA256Managed())
            {
                return GetChecksum(sha256Csp, data);
            }
        }

        /// <summary>
        /// Performs a SHA256 checksum on the file.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>
        /// The hash in bytes.
        /// </returns>
        public byte[] DoSHA256Binary(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // Returns the 32 raw bytes of the SHA-256 hash instead of 64 hex characters.
            using (HashAlgorithm sha256Csp = _fipsIsEnabled ? (HashAlgorithm)new SHA256CryptoServiceProvider() : (HashAlgorithm)new SHA256Managed())
            {
                // Create the hash value from the array of bytes.
                return sha256Csp.ComputeHash(data);
            }
        }

        /// <summary>
        /// Performs a SHA256 checksum on the file.
        /// </summary>
        /// <param name="filePath">Path to the file.</param>
        /// <returns>
        /// Base16 SHA256 Hash String.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1055:UriReturnValuesShouldNotBeStrings", Justification = "Required")]
        public string DoSHA256File(string filePath)
        {
            if (filePath.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(filePath));

            using (HashAlgorithm sha256Csp = _fipsIsEnabled ? (HashAlgorithm)new SHA256CryptoServiceProvider() : (HashAlgorithm)new SHA256Managed())
            {
                // The hex string is 64 characters long, two for each of the 32 hash bytes.
                return GetFileChecksum(sha256Csp, filePath);
            }
        }

        /// <summary>
        ///  Performs a SHA512 checksum on the file.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>
        /// Base16 SHA512 Hash String.
        /// </returns>
        public string DoSHA512(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            using (HashAlgorithm sha512Csp = _fipsIsEnabled ? (HashAlgorithm)new SHA512CryptoServiceProvider() : (HashAlgorithm)new SHA512Managed())
            {
                // The hex string is 128 characters long, two for each of the 64 hash bytes.
                return GetChecksum(sha512Csp, data);
            }
        }

        /// <summary>
        /// Performs a SHA512 checksum on the file.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>
        /// The hash in bytes.
        /// </returns>
        public byte[] DoSHA512Binary(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // Returns the 64 raw bytes of the SHA-512 hash.
            using (HashAlgorithm sha512Csp = _fipsIsEnabled ? (HashAlgorithm)new SHA512CryptoServiceProvider() : (HashAlgorithm)new SHA512Managed())
            {
                // Create the hash value from the array of bytes.
                return sha512Csp.ComputeHash(data);
            }
        }

        /// <summary>
        /// Performs a SHA512 checksum on the file.
        /// </summary>
        /// <param name="filePath">Path to the file.</param>
        /// <returns>
        /// Base16 SHA512 Hash String.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1055:UriReturnValuesShouldNotBeStrings", Justification = "Required")]
        public string DoSHA512File(string filePath)
        {
            if (filePath.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(filePath));

            using (HashAlgorithm sha512Csp = _fipsIsEnabled ? (HashAlgorithm)new SHA512CryptoServiceProvider() : (HashAlgorithm)new SHA512Managed())
            {
                // GetFileChecksum reads the file in one pass through ComputeHash and opens it with
                // FileShare.ReadWrite, so other writers are not blocked.
                return GetFileChecksum(sha512Csp, filePath);
            }
        }

        internal string DoSHA1(byte[] data, int offset, int count)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            using (HashAlgorithm sha1Csp = _fipsIsEnabled ? (HashAlgorithm)new SHA1CryptoServiceProvider() : (HashAlgorithm)new SHA1Managed())
            {
                // Hashes only data from offset for count bytes. For example, offset 0 and count 10
                // over a 32 MiB buffer hash just the first 10 bytes.
                return GetChecksum(sha1Csp, data, offset, count);
            }
        }

        internal string DoSHA256(byte[] data, int offset, int count)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            using (HashAlgorithm sha256Csp = _fipsIsEnabled ? (HashAlgorithm)new SHA256CryptoServiceProvider() : (HashAlgorithm)new SHA256Managed())
            {
                // DNZStandardFromFile uses this overload to hash only the bytes actually read into
                // its larger chunk buffer.
                return GetChecksum(sha256Csp, data, offset, count);
            }
        }

        internal string DoSHA512(byte[] data, int offset, int count)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            using (HashAlgorithm sha512Csp = _fipsIsEnabled ? (HashAlgorithm)new SHA512CryptoServiceProvider() : (HashAlgorithm)new SHA512Managed())
            {
                // Range version for SHA-512; the rules for offset and count are the same as for
                // the SHA-1 and SHA-256 overloads above.
                return GetChecksum(sha512Csp, data, offset, count);
            }
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "byte", Justification = "The checksum is calculated on the byte array.")]
        private static string GetChecksum(HashAlgorithm hashAlgorithm, byte[] data)
        {
            // ComputeHash also sets hashAlgorithm.Hash, which is what the formatting below reads.
            hashAlgorithm.ComputeHash(data);
            var hash = BitConverter.ToString(hashAlgorithm.Hash)
                                   .Replace("-", string.Empty)
                                   .ToLowerInvariant();
            return hash;
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "byte", Justification = "The checksum is calculated on the byte array.")]
        private static string GetChecksum(HashAlgorithm hashAlgorithm, byte[] data, int offset, int count)
        {
            // Initialize resets the state before the single final block, so the result covers only
            // the given range.
            hashAlgorithm.Initialize();
            hashAlgorithm.TransformFinalBlock(data, offset, count);
            var hash = BitConverter.ToString(hashAlgorithm.Hash)
                                   .Replace("-", string.Empty)
                                   .ToLowerInvariant();
            return hash;
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "byte", Justification = "The checksum is calculated on the byte array.")]
        private static string GetFileChecksum(HashAlgorithm hashAlgorithm, string filePath)
        {
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // ComputeHash reads fileStream from its current position to its end. A freshly
                // opened stream starts at 0, so the whole file is hashed.
                hashAlgorithm.ComputeHash(fileStream);

                var hash = BitConverter.ToString(hashAlgorithm.Hash)
                                       .Replace("-", string.Empty)
                                       .ToLowerInvariant();
                return hash;
            }
        }
    }
}
