/*
 * Contract for production entries in a branch. Search and count filter by an optional
 * MfgProductionStatus and text, and GetAsync returns the entry shape.
 */
using IxneRex.Core.DTOs.Manufacturing;
using IxneRex.Core.Enums.Manufacturing;
namespace IxneRex.Core.Interfaces.Manufacturing;
public interface IMfgProductionEntryService
{
    Task<List<MfgProductionEntryDto>> SearchAsync(long branchId,MfgProductionStatus? status,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,MfgProductionStatus? status,string? search);
    Task<MfgProductionEntryEntryDto?> GetAsync(long id,long branchId);
    /// <summary>
    /// The post flag lets the same call either only save the entry or also post it; CancelAsync and
    /// DeleteAsync are separate operations on an entry id.
    /// </summary>
    Task<MfgSaveResultDto> SaveAsync(MfgProductionEntryEntryDto dto,long branchId,string user,bool post);
    Task<MfgSaveResultDto> CancelAsync(long id,long branchId,string user);
    Task<MfgSaveResultDto> DeleteAsync(long id,long branchId);
}
