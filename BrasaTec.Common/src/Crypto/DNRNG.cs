/*
 * Returns a fresh array of the requested length, filled from one shared cryptographic random
 * provider with nonzero bytes only, either raw or as a Base64 string.
 */
using System.Security.Cryptography;

namespace BrasaTec.Common.Crypto
{
    public class DNRNG
    {
        private readonly RNGCryptoServiceProvider _rngCsp = new RNGCryptoServiceProvider();

        public string GetRandomBase64(int size)
        {
            var data = new byte[size];
            _rngCsp.GetNonZeroBytes(data);
            return System.Convert.ToBase64String(data);
        }

        public byte[] GetRandom(int size)
        {
            var data = new byte[size];
            _rngCsp.GetNonZeroBytes(data);
            return data;
        }
    }
}
