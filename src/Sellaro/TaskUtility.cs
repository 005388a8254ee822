using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Sellaro.Utility
{
    public static class TaskUtility
    {
        /// <summary>
        /// Awaits without coming back to the caller's context.
        /// </summary>
        public static ConfiguredTaskAwaitable<T> AnyContext<T>(this Task<T> task)
        {
            return task.ConfigureAwait(false);
        }
    }
}
