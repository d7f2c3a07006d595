/*
 * Declares branch-scoped technician operations: paged search, a count over the same search filter,
 * lookup by id, save with the acting user, and delete.
 */
using IxneRex.Core.DTOs.Service;

namespace IxneRex.Core.Interfaces.Service
{
    public interface ISrvTechnicianService
    {
        Task<List<SrvTechnicianDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize);
        Task<int> CountAsync(long branchId, string? search);
        Task<SrvTechnicianDto?> GetAsync(long id, long branchId);
        Task<SrvSaveResultDto> SaveAsync(SrvTechnicianEntryDto dto, long branchId, string user);
        Task<SrvSaveResultDto> DeleteAsync(long id, long branchId);
    }
}
