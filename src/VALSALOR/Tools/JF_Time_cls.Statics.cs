using System;

namespace VALSALOR.Tools
{
    /// <summary>
    /// Date and time helpers for output and schedules. (The stopwatch classes are in
    /// JF_Time_cls.cs.)
    /// </summary>
    public static class JF_Time_cls
    {
        public enum DateTimeF_enum
        {
            dd_MM_yy_hh_mm = 0,
            dd_MM_yy_hh_mm_ss = 1,
            dd_MM_yyyy_hh_mm_ss = 2
        }

        /// <summary>
        /// Formats a time as e.g. "19.04.2017 08:05:09" (dd_MM_yyyy_hh_mm_ss, the default);
        /// WithMilliseconds_p appends ".fff".
        /// </summary>
        public static string DateTimeF(DateTime DateTime_p, DateTimeF_enum DateTimeF_enum_p = DateTimeF_enum.dd_MM_yyyy_hh_mm_ss, bool WithMilliseconds_p = false)
        {
            string format_l;
            switch (DateTimeF_enum_p)
            {
                case DateTimeF_enum.dd_MM_yy_hh_mm:
                    format_l = "dd.MM.yy HH:mm";
                    break;
                case DateTimeF_enum.dd_MM_yy_hh_mm_ss:
                    format_l = "dd.MM.yy HH:mm:ss";
                    break;
                default:
                    format_l = "dd.MM.yyyy HH:mm:ss";
                    break;
            }
            if (WithMilliseconds_p)
            {
                format_l = format_l + ".fff";
            }
            return DateTime_p.ToString(format_l, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A duration in seconds with the given number of decimals between Prefix_p and
        /// Suffix_p, e.g. (1.2345 s, 3, "0.00", "(", ")") gives "(1.235sec)"; a zero duration
        /// gives ZeroText_p instead of the number.
        /// </summary>
        public static string DurationOfTimeSpann_toStr(TimeSpan TimeSpan_p, int Decimals_p, string ZeroText_p = "0", string Prefix_p = "", string Suffix_p = "")
        {
            double seconds_l = Math.Round(TimeSpan_p.TotalSeconds, Math.Max(Decimals_p, 0));
            string text_l;
            if (seconds_l == 0)
            {
                text_l = ZeroText_p;
            }
            else
            {
                text_l = seconds_l.ToString("F" + Math.Max(Decimals_p, 0), System.Globalization.CultureInfo.InvariantCulture);
            }
            return Prefix_p + text_l + "sec" + Suffix_p;
        }

        /// <summary>
        /// The time as whole seconds since 01.01.0001, to count intervals between two times.
        /// </summary>
        public static long Time_ToSeconds(DateTime DateTime_p)
        {
            return DateTime_p.Ticks / TimeSpan.TicksPerSecond;
        }

        /// <summary>
        /// Orders a pair of dates so that the first is not later than the second, as long as
        /// both are in use (a value equal to its not-in-use value, e.g. DateTime.MinValue, stays
        /// as it is).
        /// </summary>
        public static void DateTimeMaxMinSet(ref DateTime DateTime1_pr, ref DateTime DateTime2_pr, DateTime DateTime1NotInUse_p, DateTime DateTime2NotInUse_p)
        {
            if (DateTime1_pr == DateTime1NotInUse_p || DateTime2_pr == DateTime2NotInUse_p)
            {
                return;
            }
            if (DateTime1_pr > DateTime2_pr)
            {
                DateTime tmp_l = DateTime1_pr;
                DateTime1_pr = DateTime2_pr;
                DateTime2_pr = tmp_l;
            }
        }
    }
}
