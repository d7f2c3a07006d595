/*
 * Contract for per-employee payroll setups in a branch. It offers a paged, text-filtered search
 * with a count, and fetches the entry shape; saves and deletes return PaySaveResultDto.
 */
using IxneRex.Core.DTOs.Payroll;
namespace IxneRex.Core.Interfaces.Payroll;
public interface IPayEmployeePayrollSetupService
{
    Task<List<PayEmployeePayrollSetupDto>> SearchAsync(long branchId,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,string? search);
    Task<PayEmployeePayrollSetupEntryDto?> GetAsync(long id,long branchId);
    Task<PaySaveResultDto> SaveAsync(PayEmployeePayrollSetupEntryDto dto,long branchId,string user);
    Task<PaySaveResultDto> DeleteAsync(long id,long branchId);
}
