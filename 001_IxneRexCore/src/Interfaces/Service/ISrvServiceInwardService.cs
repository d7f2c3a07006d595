/*
 * Contract for service inwards in a branch. SearchAsync and CountAsync both filter by an optional
 * SrvInwardStatus plus text, so page lists and their totals use the same criteria.
 */
using IxneRex.Core.DTOs.Service;
using IxneRex.Core.Enums.Service;
namespace IxneRex.Core.Interfaces.Service;
public interface ISrvServiceInwardService
{
    Task<List<SrvServiceInwardDto>> SearchAsync(long branchId,SrvInwardStatus? status,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,SrvInwardStatus? status,string? search);
    Task<SrvServiceInwardDto?> GetAsync(long id,long branchId);
    Task<SrvSaveResultDto> SaveAsync(SrvServiceInwardEntryDto dto,long branchId,string user);
    Task<SrvSaveResultDto> DeleteAsync(long id,long branchId);
}
