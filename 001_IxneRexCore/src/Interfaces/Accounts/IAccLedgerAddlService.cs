/*
 * Contract for the additional-details record of a ledger, with reads, writes and existence checks
 * all addressed by ledger id.
 */
using IxneRex.Core.DTOs.Accounts;

namespace IxneRex.Core.Interfaces.Accounts;

public interface IAccLedgerAddlService
{
    /// <summary>
    /// Nullable, so a ledger with no such record yields null.
    /// </summary>
    Task<AccLedgerAddlDetailDto?> GetByLedgerIdAsync(long accLedgerId);
    Task<long> CreateAsync(AccLedgerAddlCreateDto createDto);
    Task UpdateAsync(AccLedgerAddlUpdateDto updateDto);
    Task DeleteAsync(long accLedgerId);
    Task<bool> ExistsAsync(long accLedgerId);
}
