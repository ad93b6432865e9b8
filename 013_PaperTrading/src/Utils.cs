/*
 * Holds shared helpers: the pipe delimiter for symbol text, a remoting base class whose lease
 * never expires, the default starting balance, Timer disposal that waits for running callbacks,
 * and a COM release helper.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace PaperTrading
{
    /// <summary>
    /// Generic utilities
    /// </summary>
    public static class Utils
    {
        public const char DELIMETER = '|';

        [ComVisible(true)]
        public class MarshalByRefObjectInfiniteLifeTime : MarshalByRefObject
        {
            public override object InitializeLifetimeService()
            {
                var lease = (System.Runtime.Remoting.Lifetime.ILease)base.InitializeLifetimeService();
                // A zero initial lease time means the remoting lease never times out, so the
                // object stays reachable for as long as the process runs.
                lease.InitialLeaseTime = TimeSpan.Zero;
                return lease;
            }
        }

        /// <summary>
        /// This is a static field, not a constant, so it can be reassigned at runtime and every
        /// reader sees the change.
        /// </summary>
        public static double DEFAULT_BALANCE_VALUE = 100000.0D;

        /// <summary>
        /// Disposes Timer and waits while running callback complete
        /// </summary>
        public static void Dispose(this Timer timer, int _timeout)
        {
            if (timer == null)
                return;
            // Timer.Dispose(WaitHandle) signals the event after pending callbacks finish. The wait
            // ends after _timeout milliseconds, and -1 waits with no limit; the WaitOne result is
            // ignored, so a timeout returns silently.
            var finished = new AutoResetEvent(false);
            timer.Dispose(finished);
            finished.WaitOne(_timeout, false);
        }
        public static void Dispose(this Timer timer) { Dispose(timer, -1); }

        /// <summary>
        /// Release last reference to specified object and set null to it
        /// </summary>
        public static void FinalReleaseComRef<T>(ref T _ptr)
        {
            // Non-COM objects and null are not released, but the reference is always reset to its
            // default.
            if (!ReferenceEquals(null, _ptr) && Marshal.IsComObject(_ptr)) Marshal.FinalReleaseComObject(_ptr);
            _ptr = default(T);
        }
    }
}
