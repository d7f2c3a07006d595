/*
 * Contract for payroll runs in a branch. It offers a paged search with a count, a run header
 * fetch, and the run's detail lines read through a separate call.
 */
using IxneRex.Core.DTOs.Payroll;
namespace IxneRex.Core.Interfaces.Payroll;
public interface IPayPayrollService
{
    Task<List<PayPayrollDto>> SearchAsync(long branchId,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,string? search);
    Task<PayPayrollDto?> GetAsync(long id,long branchId);
    Task<List<PayPayrollDetailDto>> GetDetailsAsync(long payrollId,long branchId);
    /// <summary>
    /// CalculateAsync, FinalizeAsync and PostAsync each act on one run by payroll id and take the
    /// acting user.
    /// </summary>
    Task<PaySaveResultDto> CalculateAsync(long payrollId,long branchId,string user);
    Task<PaySaveResultDto> FinalizeAsync(long payrollId,long branchId,string user);
    Task<PaySaveResultDto> PostAsync(long payrollId,long branchId,string user);
    /// <summary>
    /// A run is created from a numeric month and year rather than a date.
    /// </summary>
    Task<PaySaveResultDto> CreatePayrollAsync(long branchId,int month,int year,string user);
    Task<PaySaveResultDto> DeleteAsync(long id,long branchId);
}
