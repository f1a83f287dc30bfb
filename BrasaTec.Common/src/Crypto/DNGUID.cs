/*
 * Returns a new random GUID string, in the default hyphenated form, on each call.
 */
using System;

namespace BrasaTec.Common.Crypto
{
    public class DNGUID
    {
        public string GetGUID()
        {
            return String.Format("{0}", Guid.NewGuid());
        }
    }
}
