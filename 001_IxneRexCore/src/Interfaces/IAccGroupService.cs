/*
 * Account-group operations: paged search, blank and existing edit models (the existing one
 * nullable), create returning the new long id, update, delete reporting success, lookup items, and
 * code generation under a parent group.
 */
namespace IxneRex.Core.Interfaces;

using IxneRex.Core.DTOs.Common;
using IxneRex.Core.DTOs.Accounts;
using IxneRex.Core.Models.Shared;

public interface IAccGroupService
{
    Task<PagedResultDto<AccGroupDto>> GetListAsync(SearchFilterDto filter);
    Task<AccGroupEditDto> GetCreateModelAsync();
    Task<long> CreateAsync(AccGroupEditDto dto, long branchId, string userName);
    Task<AccGroupEditDto?> GetEditByIdAsync(long id);
    Task UpdateAsync(AccGroupEditDto dto, string userName);
    Task<bool> DeleteAsync(long id);
    Task<List<LookupItem>> GetLookupAsync();
    Task<string> GenerateGroupCodeAsync(long parentGroupId);
}
