/*
 * Wraps the chosen DateRange for DateChanged; CtrlCalendar raises it for preset links and for day
 * selections.
 */
using PELDEBEX.Client.Framework.Default.Types;

namespace PELDEBEX.Client.Framework.DateBrowser.EventArgs
{
    /// <summary>
    /// The date range chosen.
    /// </summary>
    public class DateChangedEventArgs : System.EventArgs
    {
        public DateChangedEventArgs(DateRange value)
        {
            Value = value;
        }

        public DateRange Value { get; }
    }
}
