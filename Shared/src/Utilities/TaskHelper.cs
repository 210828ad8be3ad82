using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Remotely.Shared.Utilities
{
    public static class TaskHelper
    {
        /// <summary>
        /// Polls the condition every pollingMs milliseconds; true once it holds, false when the
        /// timeout passes first. TimeSpan.MaxValue waits without limit.
        /// </summary>
        public static async Task<bool> DelayUntilAsync(Func<bool> condition, TimeSpan timeout, int pollingMs)
        {
            var stopwatch = Stopwatch.StartNew();
            while (!condition())
            {
                if (stopwatch.Elapsed >= timeout)
                {
                    return false;
                }
                await Task.Delay(pollingMs);
            }
            return true;
        }
    }
}
