using System;
using System.Threading.Tasks;

namespace Bill.Utils.Helpers
{
    /// <summary>
    /// Runs asynchronous work to its end from synchronous code. The work runs on the thread pool,
    /// so it does not wait for the calling thread (no deadlock on the UI thread's context).
    /// </summary>
    public static class AsyncHelper
    {
        public static T RunSync<T>(Func<Task<T>> work)
        {
            return Task.Run(work).GetAwaiter().GetResult();
        }
    }
}
