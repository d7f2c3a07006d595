/*
 * Contract for service complaints in a branch. It offers a paged, text-filtered search with a
 * count, a single fetch, a save from an entry DTO, and a delete.
 */
using IxneRex.Core.DTOs.Service;
namespace IxneRex.Core.Interfaces.Service;
public interface ISrvComplaintService
{
    Task<List<SrvComplaintDto>> SearchAsync(long branchId,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,string? search);
    Task<SrvComplaintDto?> GetAsync(long id,long branchId);
    Task<SrvSaveResultDto> SaveAsync(SrvComplaintEntryDto dto,long branchId,string user);
    Task<SrvSaveResultDto> DeleteAsync(long id,long branchId);
    /// <summary>
    /// Takes a category string and the acting user, returning the same save result shape.
    /// </summary>
    Task<SrvSaveResultDto> ApplyDefaultsAsync(string category,long branchId,string user);
}
