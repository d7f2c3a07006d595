/*
 * Contract for the department master: paged search and count, a single fetch, an unpaged list,
 * save and delete. Every call is scoped by branch.
 */
using IxneRex.Core.DTOs.HR;

namespace IxneRex.Core.Interfaces.HR;

public interface IHrDepartmentService
{
    Task<List<HrDepartmentDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize);
    Task<int> CountAsync(long branchId, string? search);
    Task<HrDepartmentDto?> GetAsync(long id, long branchId);
    /// <summary>
    /// Unpaged list of every department in the branch.
    /// </summary>
    Task<List<HrDepartmentDto>> GetAllAsync(long branchId);
    /// <summary>
    /// Reports the outcome as Success and Message, with the saved Id nullable.
    /// </summary>
    Task<(bool Success, string Message, long? Id)> SaveAsync(HrDepartmentDto dto, long branchId, string user);
    Task<(bool Success, string Message)> DeleteAsync(long id, long branchId);
}
