using System;
using System.Diagnostics;

namespace LANNOTRA
{
    /// <summary>
    /// High performance timer. GetTicks gives the elapsed time in milliseconds, the unit that
    /// its callers (DelayT, the timeouts of CIO and ClientPort) compare against.
    /// </summary>
    public class HiPerfTimer
    {
        private static readonly Stopwatch clock = Stopwatch.StartNew();

        public double GetTicks()
        {
            return clock.Elapsed.TotalMilliseconds;
        }

        public string TimeStamp()
        {
            return DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
        }
    }
}
