/*
 * Employee payroll states 1 to 3. Zero matches none of them.
 */
namespace IxneRex.Core.Enums.Payroll
{
    public enum PayEmployeePayrollStatus
    {
        Active = 1,
        Inactive = 2,
        OnHold = 3
    }
}
