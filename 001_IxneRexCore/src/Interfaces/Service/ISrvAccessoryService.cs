/*
 * Contract for service accessories in a branch. GetAsync returns the list DTO while SaveAsync
 * takes an entry DTO, and results come back as SrvSaveResultDto.
 */
using IxneRex.Core.DTOs.Service;
namespace IxneRex.Core.Interfaces.Service;
public interface ISrvAccessoryService
{
    Task<List<SrvAccessoryDto>> SearchAsync(long branchId,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,string? search);
    Task<SrvAccessoryDto?> GetAsync(long id,long branchId);
    Task<SrvSaveResultDto> SaveAsync(SrvAccessoryEntryDto dto,long branchId,string user);
    Task<SrvSaveResultDto> DeleteAsync(long id,long branchId);
}
