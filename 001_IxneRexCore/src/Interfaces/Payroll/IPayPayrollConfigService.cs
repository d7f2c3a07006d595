/*
 * Reads and saves the payroll configuration for a branch, keyed by branch alone with no record id.
 */
using IxneRex.Core.DTOs.Payroll;
namespace IxneRex.Core.Interfaces.Payroll;
public interface IPayPayrollConfigService
{
    Task<PayPayrollConfigDto?> GetAsync(long branchId);
    Task<(bool Success,string Message)> SaveAsync(PayPayrollConfigDto dto,long branchId,string user);
}
