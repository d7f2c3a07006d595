using IxneRex.Core.Enums.CTMS;

namespace IxneRex.Core.DTOs.CTMS;

/// <summary>
/// Filters for the dispatch register; each null filter is skipped.
/// </summary>
public class CtmDispatchSearchDto
{
    public DateTime? From { get; set; }
    public DateTime? To { get; set; }
    public long? VehicleId { get; set; }
    public long? LedgerId { get; set; }
}

/// <summary>
/// Cylinders of one load delivered to one party, with the DC and invoice they reached, if any.
/// </summary>
public class CtmDispatchGroupDto
{
    public long CtmVehicleLoadId { get; set; }
    public string LoadRefNo { get; set; } = "";
    public DateTime LoadDate { get; set; }
    public long VehicleId { get; set; }
    public string? VehicleNumber { get; set; }
    public string? DriverName { get; set; }
    public long LedgerId { get; set; }
    public string? LedgerName { get; set; }
    public int CylinderCount { get; set; }
    public List<string> CylinderNames { get; set; } = [];
    public long? DcId { get; set; }
    public string? DcRefNo { get; set; }
    public string? InvoiceNo { get; set; }
    public DateTime? InvoiceDate { get; set; }
}

/// <summary>
/// Per-load counts for the dispatch monitoring panel.
/// </summary>
public class CtmVehicleSummaryDto
{
    public long CtmVehicleLoadId { get; set; }
    public string RefNo { get; set; } = "";
    public DateTime LoadDate { get; set; }
    public long VehicleId { get; set; }
    public string? VehicleNumber { get; set; }
    public string? DriverName { get; set; }
    public CtmVehicleLoadStatus Status { get; set; }
    public int Loaded { get; set; }
    public int Delivered { get; set; }
    public int Returned { get; set; }
    public int Remaining { get; set; }
    public int PendingDc { get; set; }
    public int PendingBilling { get; set; }
    public int Billed { get; set; }
}

/// <summary>
/// Inherits Success, Message and Id; on success names the DC created or reposted.
/// </summary>
public class CtmDispatchDcResultDto : CtmSaveResultDto
{
    public long? CtmTransactionId { get; set; }
    public string? RefNo { get; set; }
}
