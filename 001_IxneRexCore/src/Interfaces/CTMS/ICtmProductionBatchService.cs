using IxneRex.Core.DTOs.CTMS;
using IxneRex.Core.Enums.CTMS;

namespace IxneRex.Core.Interfaces.CTMS;

/// <summary>
/// Container BATCH PRODUCTION: staged batch
/// receive (production pending), the filling operator's PRODUCE scan loop with
/// its branch-wide last-produced feed, and operator close. Cylinder provisioning
/// reuses cm_CylPurOrder / cm_CylPurOrderLine / cm_Cylinder verbatim.
/// </summary>
public interface ICtmProductionBatchService
{
    /// <summary>Batch list with open cylinder/quantity counters. Staging view shows Open/Production;
    /// post-close search shows Produced history (breaches feed here, discriminated by
    /// ProductionPostingType, never by Direction).</summary>
    Task<(List<CtmProductionBatchRowDto> Rows, int TotalCount)> SearchAsync(long branchId, CtmProductionBatchStatus? status, string? q, int pageNo, int pageSize);
    /// <summary>
    /// Counts all batches for the branch, ignoring the status and text filters SearchAsync takes.
    /// </summary>
    Task<int> CountAsync(long branchId);
    /// <summary>Card payload (campaign-shaped counter card). Null if not found (branch-scoped).</summary>
    Task<CtmProductionBatchDto?> GetAsync(long id, long branchId);
    /// <summary>
    /// Creates the batch header and lines in the staged, pre-production state.
    /// </summary>
    Task<CtmSaveResultDto> CreateAsync(CtmProductionCreateDto dto, long branchId, string user);
    /// <summary>
    /// Header-only update; lines and counters change only through the scan and remove calls.
    /// </summary>
    Task<CtmSaveResultDto> UpdateHeaderAsync(long id, CtmProductionHeaderUpdateDto dto, long branchId, string user);
    /// <summary>
    /// PRODUCE scan: resolve the cylinder (empty provisioning OR stocked
    /// in/scrap fill), move it into production at its open line, bump counters,
    /// return post-action counters. key = 12-digit InvSerial or registration no.
    /// Full rule ladder lives on the controller endpoint.
    /// </summary>
    Task<CtmProductionCountersDto> AddCylinderAsync(long batchId, string key, long branchId, string user);
    /// <summary>Soft remove to Deleted (returns cylinder to Available), decrement
    /// counters; deletes a line that reaches ordered=0, or blocks the
    /// remove with 409-shaped null when another open batch already consumed the
    /// still-balanced qty.</summary>
    Task<CtmProductionCountersDto?> RemoveItemAsync(long batchId, long itemId, long branchId, string user);
    /// <summary>Operator close: revalidate at click time then Status Open/Production -> Produce;
    /// Result in the typed <see cref="CtmProductionCloseOutcome"/> set (Success |
    /// PostedByAnotherSession | RejectedState).</summary>
    Task<CtmSaveResultDto> CloseAsync(long batchId, long branchId, string user);
}
