using System.Security.Cryptography;

namespace BrasaTec.Common.Crypto
{
    /// <summary>
    /// The standard CRC-32 (reflected polynomial 0xEDB88320, as in zip and PNG). The hash is the
    /// four bytes of the checksum, most significant first, so "123456789" gives cbf43926. A new
    /// instance is ready to use without calling Initialize.
    /// </summary>
    public sealed class CRC32 : HashAlgorithm
    {
        private static readonly uint[] Table = CreateTable();
        private uint _crc = 0xFFFFFFFF;

        public CRC32()
        {
            HashSizeValue = 32;
        }

        private static uint[] CreateTable()
        {
            var table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                var value = i;
                for (var bit = 0; bit < 8; bit++)
                    value = (value & 1) != 0 ? 0xEDB88320 ^ (value >> 1) : value >> 1;
                table[i] = value;
            }
            return table;
        }

        public override void Initialize()
        {
            _crc = 0xFFFFFFFF;
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            for (var i = ibStart; i < ibStart + cbSize; i++)
                _crc = Table[(_crc ^ array[i]) & 0xFF] ^ (_crc >> 8);
        }

        protected override byte[] HashFinal()
        {
            var crc = ~_crc;
            _crc = 0xFFFFFFFF;
            return new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc };
        }
    }
}
