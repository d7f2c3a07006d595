using IxneRex.Core.DTOs.CTMS;

namespace IxneRex.Core.Interfaces.CTMS;

/// <summary>
/// Rental daily rates per party and item, dated like the standard rates; null when no row covers
/// the date.
/// </summary>
public interface ICtmRentalService
{
    /// <summary>Resolve rental daily rate on a date.</summary>
    Task<decimal?> GetDailyRateAsync(long branchId, long ledgerId, long itemId, DateTime? onDate);
    /// <summary>
    /// Rows for the Rental Charges grid. Either filter may be null to list
    /// across all parties/items (matches ICtmPartyRateService.SearchAsync).
    /// </summary>
    Task<List<CtmPartyItemRentalDto>> SearchAsync(long branchId, long? ledgerId, long? itemId);
    /// <summary>
    /// Same row shape and branch scoping as the party-rate save.
    /// </summary>
    Task<CtmSaveResultDto> SaveAsync(CtmPartyItemRentalDto dto, long branchId, string user);
    Task<CtmSaveResultDto> DeleteAsync(long id, long branchId);
}
