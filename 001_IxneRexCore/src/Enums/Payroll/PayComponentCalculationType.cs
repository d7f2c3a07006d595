/*
 * How a pay component's amount is worked out: fixed, percentage or formula.
 */
namespace IxneRex.Core.Enums.Payroll
{
    public enum PayComponentCalculationType
    {
        Fixed = 1,
        Percentage = 2,
        Formula = 3
    }
}
