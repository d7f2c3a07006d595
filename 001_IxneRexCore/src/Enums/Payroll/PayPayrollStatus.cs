/*
 * Payroll run states from Draft (1) to Posted (5), plus Cancelled (6).
 */
namespace IxneRex.Core.Enums.Payroll
{
    public enum PayPayrollStatus
    {
        Draft = 1,
        Calculated = 2,
        UnderReview = 3,
        Finalized = 4,
        Posted = 5,
        Cancelled = 6
    }
}
