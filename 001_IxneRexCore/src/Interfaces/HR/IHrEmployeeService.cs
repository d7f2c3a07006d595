/*
 * Contract for the employee master, scoped by branch: paged search and count, a single fetch, save
 * and delete.
 */
using IxneRex.Core.DTOs.HR;

namespace IxneRex.Core.Interfaces.HR;

/// <summary>
/// It offers no unpaged list method.
/// </summary>
public interface IHrEmployeeService
{
    Task<List<HrEmployeeDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize);
    Task<int> CountAsync(long branchId, string? search);
    Task<HrEmployeeDto?> GetAsync(long id, long branchId);
    /// <summary>
    /// Reports the outcome as Success and Message, with the Id nullable.
    /// </summary>
    Task<(bool Success, string Message, long? Id)> SaveAsync(HrEmployeeDto dto, long branchId, string user);
    Task<(bool Success, string Message)> DeleteAsync(long id, long branchId);
}
