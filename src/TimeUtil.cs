/*
 * Turns millisecond durations into zero-padded clock text for display. Each part comes from a
 * TimeSpan component, so the larger units are dropped instead of carried into the shown value.
 */
using System;
using UnityEngine;

public static class TimeUtil {
    /// <summary>
    /// Shows only the Minutes and Seconds components. For example 3,725,000 ms is 1 h 2 min 5 s, so
    /// it gives "02:05" and the hour is lost.
    /// </summary>
    public static string GetStringFormat_MINUTE(long milliseconds) {
        TimeSpan t = TimeSpan.FromMilliseconds(milliseconds);
        
        return string.Format("{0}:{1}",
                             t.Minutes.ToString().PadLeft(2, '0'),
                             t.Seconds.ToString().PadLeft(2, '0'));
    }

    /// <summary>
    /// Hours is the 0 to 23 component, so whole days are dropped. For example 90,000,000 ms is 1
    /// day 1 h, so it gives "01:00:00".
    /// </summary>
    public static string GetStringFormat_HOUR(long milliseconds) {
        TimeSpan t = TimeSpan.FromMilliseconds(milliseconds);

        return string.Format("{0}:{1}:{2}",
                             t.Hours.ToString().PadLeft(2, '0'),
                             t.Minutes.ToString().PadLeft(2, '0'),
                             t.Seconds.ToString().PadLeft(2, '0'));
    }

    /// <summary>
    /// The float argument widens to double for TimeSpan.FromMilliseconds, and the output follows
    /// the long overload.
    /// </summary>
    public static string GetStringFormat_HOUR(float milliseconds) {
        TimeSpan t = TimeSpan.FromMilliseconds(milliseconds);

        return string.Format("{0}:{1}:{2}",
                             t.Hours.ToString().PadLeft(2, '0'),
                             t.Minutes.ToString().PadLeft(2, '0'),
                             t.Seconds.ToString().PadLeft(2, '0'));
    }
}
