/*
 * Contract for a ledger's bank details: fetch, create and update only.
 */
using IxneRex.Core.DTOs.Accounts;

namespace IxneRex.Core.Interfaces.Accounts;

public interface IAccLedgerBankService
{
    /// <summary>
    /// The bank-record id is optional and can be omitted.
    /// </summary>
    Task<AccLedgerBankDetailDto?> GetAsync(long accLedgerId, long? accLedgerBankId = null);
    Task<long> CreateAsync(AccLedgerBankCreateDto createDto);
    Task UpdateAsync(AccLedgerBankUpdateDto updateDto);
}
