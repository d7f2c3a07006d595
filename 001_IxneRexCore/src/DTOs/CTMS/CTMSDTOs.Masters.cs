using IxneRex.Core.Enums.CTMS;

namespace IxneRex.Core.DTOs.CTMS;

/// <summary>
/// One CTMS configuration row, global when BranchId is null.
/// </summary>
public class CtmConfigurationDto
{
    public long CtmConfigurationId { get; set; }
    public long? BranchId { get; set; }
    public CtmTrackingMethod TrackingMethod { get; set; }
    /// <summary>
    /// Kept only when tracking by Cylinder; saved as null for other methods.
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
    public bool IsActive { get; set; }
    public string? Remarks { get; set; }
}

/// <summary>
/// A party's standard rate for an item from its effective date; id 0 saves a new row.
/// </summary>
public class CtmPartyItemRateDto
{
    public long CtmPartyItemRateId { get; set; }
    public long LedgerId { get; set; }
    public long ItemId { get; set; }
    public decimal Rate { get; set; }
    public DateTime EffectiveDate { get; set; }
    public bool IsActive { get; set; }
    public string? Remarks { get; set; }
}

/// <summary>
/// A party's daily rental rate for an item from its effective date; id 0 saves a new row.
/// </summary>
public class CtmPartyItemRentalDto
{
    public long CtmPartyItemRentalId { get; set; }
    public long LedgerId { get; set; }
    public long ItemId { get; set; }
    public decimal DailyRate { get; set; }
    public DateTime EffectiveDate { get; set; }
    public bool IsActive { get; set; }
    public string? Remarks { get; set; }
}

/// <summary>
/// A cylinder with its current item, owner, unit and status, as the reports and load lookups show it.
/// </summary>
public class CtmCylinderDto
{
    public long CtmCylinderId { get; set; }
    public long BranchId { get; set; }
    public string CylinderName { get; set; } = "";
    public string? OriginalNo { get; set; }
    public string? QrCode { get; set; }
    public string? TrackId { get; set; }
    public decimal Capacity { get; set; }
    public long UnitId { get; set; }
    public string? UnitSymbol { get; set; }
    public long CurrentItemId { get; set; }
    public string? ItemName { get; set; }
    public long OwnerLedgerId { get; set; }
    public string? OwnerName { get; set; }
    public long? CurrentLedgerId { get; set; }
    public DateTime? PurchaseOn { get; set; }
    public DateTime? TestOn { get; set; }
    public int NextTestDurationDays { get; set; }
    public CtmCylinderStatus Status { get; set; }
    public CtmCylinderMovementStatus MovementStatus { get; set; }
    public string? StatusRef { get; set; }
    public bool IsActive { get; set; }
    public string? Remarks { get; set; }
}

/// <summary>
/// Cylinder master entry for ICtmCylinderService.SaveAsync, which has no implementation yet.
/// </summary>
public class CtmCylinderEntryDto
{
}

/// <summary>
/// Vehicle master row for ICtmVehicleService, which has no implementation yet.
/// </summary>
public class CtmVehicleDto
{
}

/// <summary>
/// Vehicle master entry for ICtmVehicleService.SaveAsync, which has no implementation yet.
/// </summary>
public class CtmVehicleEntryDto
{
}

/// <summary>
/// Per-party quantity opening for ICtmOutstandingService, which has no implementation yet.
/// </summary>
public class CtmQuantityOpeningDto
{
}

/// <summary>
/// Per-cylinder opening for ICtmOutstandingService, which has no implementation yet.
/// </summary>
public class CtmCylinderOpeningDto
{
}
