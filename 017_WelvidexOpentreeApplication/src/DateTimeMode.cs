/*
 * Date filter modes: fixed comparisons, Between, relative periods, any date, yesterday or today.
 */
namespace Welvidex.Opentree.Application
{
    public enum DateTimeMode
    {
        After,
        Before,
        Between,
        InTheLastWeek,
        InTheLastMonth,
        InTheLastYear,
        On,
        OnAnyDate,
        Yesterday,
        Today
    }
}
