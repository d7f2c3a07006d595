using IxneRex.Core.DTOs.CTMS;

namespace IxneRex.Core.Interfaces.CTMS;

/// <summary>
/// Standard per-party item rates with date-bounded rows; a null effective rate means fall back to
/// the general rate.
/// </summary>
public interface ICtmPartyRateService
{
    /// <summary>Resolve the rate effective on a date (bounds inclusive, open-ended rows). Returns null when no row covers the date (caller falls back to cm_Rate).</summary>
    Task<decimal?> GetEffectiveRateAsync(long branchId, long ledgerId, long itemId, DateTime? onDate);
    /// <summary>
    /// Rows for the Standard Charges grid. Either filter may be null to list across
    /// all parties/items - the legacy done-tab product loop relied on
    /// sp_CM_GetPartyItemRateList returning every item's standard rate for one
    /// party, so this service must not require both.
    /// </summary>
    Task<List<CtmPartyItemRateDto>> SearchAsync(long branchId, long? ledgerId, long? itemId);
    /// <summary>
    /// Overlapping date ranges for the same party and item would make the effective-rate lookup
    /// ambiguous.
    /// </summary>
    Task<CtmSaveResultDto> SaveRateAsync(CtmPartyItemRateDto dto, long branchId, string user);
    Task<CtmSaveResultDto> DeleteRateAsync(long id, long branchId);
}
