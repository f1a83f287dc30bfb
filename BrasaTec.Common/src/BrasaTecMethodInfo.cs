using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace BrasaTec.Common
{
    /// <summary>
    /// Gets some information about the current method.
    /// </summary>
    internal class BrasaTecMethodInfo
    {
        /// <summary>
        /// Inlining would remove this frame, so frame 1 would then be the caller's caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCurrentMethodName()
        {
            StackTrace stackTrace = new StackTrace();
            StackFrame stackFrame = stackTrace.GetFrame(1); // 1 gets the caller, 0 gets this method
            // Returns only the bare method name, so overloads and methods of the same name in
            // different types look alike.
            return stackFrame.GetMethod().Name;
        }
    }


}
