using IxneRex.Core.DTOs.Payroll;
namespace IxneRex.Core.Interfaces.Payroll;
/// <summary>
/// Contract for salary structures in a branch. It offers a paged search with a count, an
/// entry-shaped fetch, and an unfiltered lookup list; saves and deletes return PaySaveResultDto.
/// </summary>
public interface IPaySalaryStructureService
{
    Task<List<PaySalaryStructureDto>> SearchAsync(long branchId,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,string? search);
    Task<PaySalaryStructureEntryDto?> GetAsync(long id,long branchId);
    Task<List<PayLookupDto>> LookupAsync(long branchId);
    Task<PaySaveResultDto> SaveAsync(PaySalaryStructureEntryDto dto,long branchId,string user);
    Task<PaySaveResultDto> DeleteAsync(long id,long branchId);
}
