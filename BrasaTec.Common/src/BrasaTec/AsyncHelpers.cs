/*
 * Blocks the caller until async work completes, and rethrows any exception unwrapped rather than
 * as an AggregateException.
 */
using System;
using System.Threading.Tasks;

namespace BrasaTec
{
    internal static class AsyncHelpers
    {
        /// <summary>
        /// The delegate overloads start the work on the thread pool through Task.Run.
        /// </summary>
        public static T RunSync<T>(Func<Task<T>> func) => Task.Run(func).GetAwaiter().GetResult();
        public static void RunSync(Func<Task> func) => Task.Run(func).GetAwaiter().GetResult();
        public static void RunSync(Task task) => task.GetAwaiter().GetResult();
        public static T RunSync<T>(Task<T> task) => task.GetAwaiter().GetResult();
    }
}
