/*
 * A Custom range returns the bounds it was given. Every other type works out its bounds from the
 * local clock on each read, so Today, ThisWeek and ThisMonth follow the current date.
 */
using System;

namespace PELDEBEX.Client.Framework.Default.Types
{
    /// <summary>
    /// A date range: FromUtc and ToUtc follow from the type, in local days, when read; Custom keeps its own.
    /// </summary>
    public class DateRange
    {
        /// <summary>
        /// These defaults give an unbounded range to a Custom range whose bounds are never set.
        /// </summary>
        private DateTime m_fromUtc = DateTime.MinValue;
        private DateTime m_toUtc = DateTime.MaxValue;

        public DateRangeType Type { get; set; }

        public DateTime FromUtc
        {
            get => Type == DateRangeType.Custom ? m_fromUtc : Bounds().Item1;
            // The setter stores the value under any type, but it is read back only while Type is
            // Custom.
            set => m_fromUtc = value;
        }

        public DateTime ToUtc
        {
            get => Type == DateRangeType.Custom ? m_toUtc : Bounds().Item2;
            set => m_toUtc = value;
        }

        private Tuple<DateTime, DateTime> Bounds()
        {
            DateTime today = DateTime.Today;
            DateTime from;
            DateTime to;
            switch (Type)
            {
                case DateRangeType.Today:
                    from = today;
                    to = today.AddDays(1);
                    break;
                case DateRangeType.ThisWeek:
                    // Weeks start on Monday: a Wednesday (DayOfWeek 3) goes back (3+6)%7 = 2 days,
                    // and a Sunday (0) goes back 6 days.
                    from = today.AddDays(-(((int) today.DayOfWeek + 6) % 7));
                    to = from.AddDays(7);
                    break;
                case DateRangeType.ThisMonth:
                    // Day 17 goes back 16 days to the 1st.
                    from = today.AddDays(1 - today.Day);
                    to = from.AddMonths(1);
                    break;
                default:
                    // All gives the full DateTime span, with no UTC conversion.
                    return Tuple.Create(DateTime.MinValue, DateTime.MaxValue);
            }
            // The end is one tick before the next period starts, so the range is inclusive; Today
            // ends at 23:59:59.9999999 local time.
            return Tuple.Create(from.ToUniversalTime(), to.ToUniversalTime().AddTicks(-1));
        }

        public override string ToString()
        {
            return Type == DateRangeType.Custom
                ? m_fromUtc.ToLocalTime().ToShortDateString() + " - " + m_toUtc.ToLocalTime().ToShortDateString()
                : Type.ToString();
        }
    }
}
