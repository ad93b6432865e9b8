using System;
using System.Runtime.InteropServices;
using IxteTo.DataFeeds;

namespace IxteTo
{
    public static class Utils
    {
        /// <summary>Julian day number of 0001-01-01.</summary>
        const int JD_OF_FIRST_DAY = 1721426;

        /// <summary>
        /// The host's date and time: the Julian day number, and the seconds of the day.
        /// </summary>
        public static void DateTime2JulianDate(DateTime dt, out int JD, out int Time)
        {
            JD = (int)(dt.Date.Ticks / TimeSpan.TicksPerDay) + JD_OF_FIRST_DAY;
            Time = (int)dt.TimeOfDay.TotalSeconds;
        }

        public static DateTime JulianDate2DateTime(int JD, int Time)
        {
            return new DateTime((JD - JD_OF_FIRST_DAY) * TimeSpan.TicksPerDay).AddSeconds(Time);
        }

        public static bool IsRTMode(int Mode)
        {
            return Mode == (int)RequestMode.RM_REALTIME;
        }

        /// <summary>A request that ends before now asks for history; one that ends later, for real time.</summary>
        public static bool IsHistoryRequest(DateTime Start, DateTime Finish)
        {
            return Finish <= DateTime.UtcNow;
        }

        /// <summary>
        /// Releases the COM object the reference holds, if it is one, and clears the reference.
        /// </summary>
        public static void ReleaseComRef<T>(ref T _ptr) where T : class
        {
            if (_ptr != null && Marshal.IsComObject(_ptr))
                Marshal.FinalReleaseComObject(_ptr);
            _ptr = null;
        }
    }
}
