/*
 * Computes keyed hashes of a challenge string with HMAC over MD5, SHA-1, SHA-256 or SHA-512 and
 * returns them as lowercase hex. Each public method builds its HMAC from the key and hands it to
 * one shared helper, which hashes the challenge and formats the digest.
 */
using System.Security.Cryptography;
using System.Text;

#pragma warning disable 1591

namespace BrasaTec.Common.Crypto
{
    /// <summary>
    /// Key and challenge are both encoded as UTF-8; the result is lowercase hex of the HMAC.
    /// </summary>
    public class DNHMAC
    {
        public string DoHMACMD5(string challenge, string key)
        {
            return DoHMAC(new HMACMD5(new UTF8Encoding().GetBytes(key)), challenge);
        }

        public string DoHMACSHA1(string challenge, string key)
        {
            return DoHMAC(new HMACSHA1(new UTF8Encoding().GetBytes(key)), challenge);
        }

        public string DoHMACSHA256(string challenge, string key)
        {
            return DoHMAC(new HMACSHA256(new UTF8Encoding().GetBytes(key)), challenge);
        }

        public string DoHMACSHA512(string challenge, string key)
        {
            return DoHMAC(new HMACSHA512(new UTF8Encoding().GetBytes(key)), challenge);
        }

        /// <summary>
        /// The HMAC object passed in is disposed here.
        /// </summary>
        static string DoHMAC(HashAlgorithm hmacHashAlgorithm, string challenge)
        {
            var encoding = new UTF8Encoding();
            byte[] challengeBytes = encoding.GetBytes(challenge);
            // The whole challenge is hashed in one ComputeHash call.
            var hash = hmacHashAlgorithm.ComputeHash(challengeBytes);
            hmacHashAlgorithm.Dispose();
            // BitConverter yields dash-separated uppercase pairs such as "AB-01-FF", which become
            // "ab01ff" once the dashes are removed and the text is lowercased.
            return System.BitConverter.ToString(hash)
                                      .Replace("-", string.Empty)
                                      .ToLowerInvariant();
        }
    }
}
