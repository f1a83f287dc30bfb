/*
 * Reports FIPS mode as on when constructing the managed SHA-1 class throws any exception, and as
 * off when it succeeds.
 */
using System.Security.Cryptography;

namespace BrasaTec.Common.Crypto
{
    class FIPS140
    {
        public bool FIPSIsEnabled()
        {
            try
            {
                new SHA1Managed();
                return false;
            }
            catch
            {
                return true;
            }
        }
    }
}
