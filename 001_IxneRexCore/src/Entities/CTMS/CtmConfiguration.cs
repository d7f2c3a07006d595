using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.CTMS;

namespace IxneRex.Core.Entities.CTMS;

/// <summary>
/// CTMS settings. A null BranchId marks the global record; a branch record overrides it.
/// </summary>
public class CtmConfiguration : MasterEntity
{
    public long CtmConfigurationId { get; set; }
    public long? BranchId { get; set; }
    public CtmTrackingMethod TrackingMethod { get; set; }
    /// <summary>
    /// Kept only for Cylinder tracking; null for the other methods.
    /// </summary>
    public CtmCylinderTrackingLevel? CylinderTrackingLevel { get; set; }
    public bool RentalEnabled { get; set; }
    public bool SalesOutwardMultipleBranches { get; set; }
    public bool OrderReferenceRequired { get; set; }
    public bool StockInBookReferenceRequired { get; set; }
    public bool SalesBookReferenceRequired { get; set; }
    public bool EmptyReceiptBookReferenceRequired { get; set; }
    public bool EmptyOutwardBookReferenceRequired { get; set; }
    public bool SalesReturnBookReferenceRequired { get; set; }
    public bool EmptyOutwardReturnBookReferenceRequired { get; set; }
    public bool DamageReturnBookReferenceRequired { get; set; }
    public bool ScrapBookReferenceRequired { get; set; }
    public string? Remarks { get; set; }
}
