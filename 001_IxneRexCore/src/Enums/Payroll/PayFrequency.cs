/*
 * Pay periods: monthly, bi-weekly or weekly, numbered from 1.
 */
namespace IxneRex.Core.Enums.Payroll
{
    public enum PayFrequency
    {
        Monthly = 1,
        BiWeekly = 2,
        Weekly = 3
    }
}
