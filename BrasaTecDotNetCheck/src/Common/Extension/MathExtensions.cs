/*
 * Returns the largest or smallest of several ints. Two to four arguments go through nested
 * pairwise Math.Max or Math.Min calls, and any other count goes through LINQ.
 */
using System;
using System.Linq;

namespace BrasaTec.Common.Extension
{
    public static class MathExtensions
    {
        public static int Max(int x, int y)                     { return Math.Max(x, y); }
        public static int Max(int x, int y, int z)              { return Math.Max(x, Math.Max(y, z)); }
        public static int Max(int w, int x, int y, int z)       { return Math.Max(w, Math.Max(x, Math.Max(y, z))); }
        /// <summary>
        /// Calls with five or more ints, or with an explicit array, bind here. LINQ throws on an
        /// empty array.
        /// </summary>
        public static int Max(params int[] values)              { return values.Max(); }

        public static int Min(int x, int y)                     { return Math.Min(x, y); }
        public static int Min(int x, int y, int z)              { return Math.Min(x, Math.Min(y, z)); }
        public static int Min(int w, int x, int y, int z)       { return Math.Min(w, Math.Min(x, Math.Min(y, z))); }
        public static int Min(params int[] values)              { return values.Min(); }
    }
}
