/*
 * Contract for the ledger master: paged search, a blank create model, ledger-code generation, and
 * create, edit and delete stamped with the acting user. It also covers a lookup list and existence
 * and name checks.
 */
using IxneRex.Core.DTOs.Accounts;
using IxneRex.Core.DTOs.Common;
using IxneRex.Core.Models.Shared;

namespace IxneRex.Core.Interfaces.Accounts;

public interface IAccLedgerService
{
    Task<PagedResultDto<AccLedgerListDto>> GetPagedAsync(AccLedgerSearchDto searchDto);
    Task<AccLedgerCreateDto> GetCreateModelAsync();
    /// <summary>
    /// The code is derived from the account group id alone.
    /// </summary>
    Task<string> GenerateLedgerCodeAsync(long accGroupId);
    /// <summary>
    /// Create also takes the branch id, which update and delete do not.
    /// </summary>
    Task<long> CreateAsync(AccLedgerCreateDto dto, long branchId, string userName);
    Task<AccLedgerEditDto?> GetByIdAsync(long id);
    Task UpdateAsync(AccLedgerEditDto dto, string userName);
    Task<bool> DeleteAsync(long id, string userName);
    Task<List<LookupItem>> GetLookupAsync();
    Task<bool> ExistsAsync(long id);
    /// <summary>
    /// Pass the edited ledger's id as ignoreId so it is not matched against its own name.
    /// </summary>
    Task<bool> IsLedgerNameExistsAsync(string ledgerName, long? ignoreId = null);
}
