/*
 * Bill-of-materials contract for a branch. Search and count filter by an optional MfgBomStatus
 * plus text; GetAsync returns the entry shape, while saves and deletes yield MfgSaveResultDto.
 */
using IxneRex.Core.DTOs.Manufacturing;
using IxneRex.Core.Enums.Manufacturing;
namespace IxneRex.Core.Interfaces.Manufacturing;
public interface IMfgBomService
{
    Task<List<MfgBomDto>> SearchAsync(long branchId,MfgBomStatus? status,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,MfgBomStatus? status,string? search);
    Task<MfgBomEntryDto?> GetAsync(long id,long branchId);
    /// <summary>
    /// Takes one finished item id and returns list-shaped BOM rows rather than entry DTOs.
    /// </summary>
    Task<List<MfgBomDto>> ActiveBomsForItemAsync(long branchId,long finishedItemId);
    Task<MfgSaveResultDto> SaveAsync(MfgBomEntryDto dto,long branchId,string user);
    Task<MfgSaveResultDto> DeleteAsync(long id,long branchId);
}
