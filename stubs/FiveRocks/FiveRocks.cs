// Stands in for the FiveRocks analytics SDK (FiveRocksUnity): the analytics service can't be had,
// so tracked events are only traced, and no placement (ad or offer) is ever available.
using System;
using System.Diagnostics;

namespace FiveRocksUnity
{
    public static class FiveRocks
    {
        public static void TrackEvent(string category, string name, string parameter1)
        {
            Trace.WriteLine(string.Format("FiveRocks event {0}/{1} [{2}]", category, name, parameter1));
        }

        public static void TrackEvent(string category, string name, string parameter1, string parameter2)
        {
            Trace.WriteLine(string.Format("FiveRocks event {0}/{1} [{2}] [{3}]", category, name, parameter1, parameter2));
        }

        public static void TrackEvent(string category, string name, string parameter1, string parameter2, long value)
        {
            Trace.WriteLine(string.Format("FiveRocks event {0}/{1} [{2}] [{3}] {4}", category, name, parameter1, parameter2, value));
        }
    }

    public static class PlacementManager
    {
        public static bool IsAvailable(string placement)
        {
            return false;
        }

        /// <summary>
        /// With no placement available nothing is shown, and the callback is not called.
        /// </summary>
        public static void Show(string placement, Action onFinished)
        {
        }
    }
}
