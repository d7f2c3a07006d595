/*
 * Declares branch-scoped service-job operations: paged search with a matching count, lookup by id
 * or by inward id, save, status change, approval and delete, with the acting user passed to each
 * write except delete.
 */
using IxneRex.Core.DTOs.Service;
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.Interfaces.Service
{
    public interface ISrvServiceJobService
    {
        /// <summary>
        /// SearchAsync and CountAsync take the same branch, status and search filters, so a page of
        /// results can be paired with its total.
        /// </summary>
        Task<List<SrvServiceJobDto>> SearchAsync(long branchId, SrvJobStatus? status, string? search, int pageNo, int pageSize);
        Task<int> CountAsync(long branchId, SrvJobStatus? status, string? search);
        Task<SrvServiceJobDto?> GetAsync(long id, long branchId);
        Task<List<SrvServiceJobDto>> ForInwardAsync(long branchId, long inwardId);
        Task<SrvSaveResultDto> SaveAsync(SrvServiceJobEntryDto dto, long branchId, string user);
        Task<SrvSaveResultDto> ChangeStatusAsync(long jobId, SrvJobStatus status, long branchId, string user);
        Task<SrvSaveResultDto> ApproveAsync(long approvalId, SrvApprovalStatus status, long branchId, string user);
        Task<SrvSaveResultDto> DeleteAsync(long id, long branchId);
    }
}
