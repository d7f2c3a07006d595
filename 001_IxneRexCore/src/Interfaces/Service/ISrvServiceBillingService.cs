/*
 * Contract for service billing in a branch. GetAsync returns the list DTO while SaveAsync takes an
 * entry DTO, and results come back as SrvSaveResultDto.
 */
using IxneRex.Core.DTOs.Service;
namespace IxneRex.Core.Interfaces.Service;
public interface ISrvServiceBillingService
{
    Task<List<SrvServiceBillingDto>> SearchAsync(long branchId,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,string? search);
    Task<SrvServiceBillingDto?> GetAsync(long id,long branchId);
    Task<SrvSaveResultDto> SaveAsync(SrvServiceBillingEntryDto dto,long branchId,string user);
    Task<SrvSaveResultDto> DeleteAsync(long id,long branchId);
}
