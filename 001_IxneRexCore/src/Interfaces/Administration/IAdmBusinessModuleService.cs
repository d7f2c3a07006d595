/*
 * Contract for the business-module master: paged search, a blank create model, and create, edit
 * and delete stamped with the user. It also covers a lookup list and uniqueness checks on module
 * code and name.
 */
using IxneRex.Core.DTOs.Administration;
using IxneRex.Core.DTOs.Common;
using IxneRex.Core.Models.Shared;

namespace IxneRex.Core.Interfaces.Administration;

public interface IAdmBusinessModuleService
{
    Task<PagedResultDto<AdmBusinessModuleDto>> GetPagedAsync(AdmBusinessModuleSearchDto searchDto);
    Task<AdmBusinessModuleCreateDto> GetCreateModelAsync();
    /// <summary>
    /// Unlike the ledger create, no branch id is passed.
    /// </summary>
    Task<long> CreateAsync(AdmBusinessModuleCreateDto dto, string userName);
    Task<AdmBusinessModuleEditDto?> GetByIdAsync(long id);
    Task UpdateAsync(AdmBusinessModuleEditDto dto, string userName);
    Task<bool> DeleteAsync(long id, string userName);
    Task<List<LookupItem>> GetLookupAsync();
    Task<bool> ExistsAsync(long id);
    /// <summary>
    /// Pass the edited module's id as ignoreId so it does not clash with itself.
    /// </summary>
    Task<bool> IsModuleCodeExistsAsync(string moduleCode, long? ignoreId = null);
    /// <summary>
    /// Same ignoreId rule applies to the module-name check.
    /// </summary>
    Task<bool> IsModuleNameExistsAsync(string moduleName, long? ignoreId = null);
}
