/*
 * Which span a DateRange covers; only Custom keeps the bounds it was given.
 */
namespace PELDEBEX.Client.Framework.Default.Types
{
    public enum DateRangeType
    {
        All,
        Today,
        ThisWeek,
        ThisMonth,
        Custom
    }
}
