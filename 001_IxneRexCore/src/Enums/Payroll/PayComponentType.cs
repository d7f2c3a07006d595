/*
 * Pay components are either earnings (1) or deductions (2).
 */
namespace IxneRex.Core.Enums.Payroll
{
    public enum PayComponentType
    {
        Earning = 1,
        Deduction = 2
    }
}
