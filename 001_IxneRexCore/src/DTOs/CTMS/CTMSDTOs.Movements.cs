using IxneRex.Core.Enums.CTMS;

namespace IxneRex.Core.DTOs.CTMS;

/// <summary>
/// A CTMS stock movement (voucher) header with its lines. CtmTransactionId 0 saves a new
/// movement; RefNo and Status are set by the service.
/// </summary>
public class CtmTransactionEntryDto
{
    public long CtmTransactionId { get; set; }
    public string RefNo { get; set; } = "";
    public string? BookRefNo { get; set; }
    public DateTime RefDate { get; set; }
    public CtmMoveType MoveType { get; set; }
    public CtmTransactionStatus Status { get; set; }
    public long LedgerId { get; set; }
    public string? TruckNo { get; set; }
    public string? OrderNo { get; set; }
    public long? DeliveryCompanyId { get; set; }
    public long? ToBranchId { get; set; }
    public string? Remarks { get; set; }
    public List<CtmTransactionDetailDto> Details { get; set; } = [];
}

/// <summary>
/// One movement line: a cylinder (or a quantity of an item when CylinderId is null).
/// </summary>
public class CtmTransactionDetailDto
{
    public int LineNo { get; set; }
    public long ItemId { get; set; }
    public long? CylinderId { get; set; }
    public string? CylinderName { get; set; }
    public string? TrackId { get; set; }
    public string? RefTrackId { get; set; }
    public string? BatchNo { get; set; }
    public long? OwnerLedgerId { get; set; }
    public decimal CylinderQty { get; set; }
    public decimal BillingQty { get; set; }
    public decimal? Capacity { get; set; }
    public long? UnitId { get; set; }
    public decimal? Rate { get; set; }
    public decimal? RentAmount { get; set; }
    /// <summary>
    /// The status the cylinder was in when the line was picked; only empty receive sets it.
    /// </summary>
    public CtmCylinderStatus? CylinderStatus { get; set; }
    public string? CylinderRemarks { get; set; }
}

/// <summary>
/// Outcome of a movement save, post, cancel or delete; CtmTransactionId and RefNo are set on success.
/// </summary>
public class CtmTransactionResultDto
{
    public bool Success { get; set; }
    public string Message { get; set; } = "";
    public long? CtmTransactionId { get; set; }
    public string? RefNo { get; set; }
}

/// <summary>
/// A vehicle load header for the list and detail views; Details is filled only by GetAsync.
/// </summary>
public class CtmVehicleLoadDto
{
    public long CtmVehicleLoadId { get; set; }
    public long BranchId { get; set; }
    public string RefNo { get; set; } = "";
    public DateTime LoadDate { get; set; }
    public string? FYear { get; set; }
    public long VehicleId { get; set; }
    public string VehicleNumber { get; set; } = "";
    public long? DriverUserId { get; set; }
    public string? DriverName { get; set; }
    public string? DriverMobileNo { get; set; }
    public string? HelperName { get; set; }
    public string? TruckNo { get; set; }
    public CtmVehicleLoadStatus Status { get; set; }
    public string? Remarks { get; set; }
    public int CylinderCount { get; set; }
    public List<CtmVehicleLoadDetailDto> Details { get; set; } = [];
}

/// <summary>
/// A vehicle load to save. Status Loaded loads the cylinders; any other value saves a draft.
/// Driver name and mobile are overwritten from the driver's user record.
/// </summary>
public class CtmVehicleLoadEntryDto
{
    public long CtmVehicleLoadId { get; set; }
    public long VehicleId { get; set; }
    public DateTime LoadDate { get; set; }
    public long? DriverUserId { get; set; }
    public string? DriverName { get; set; }
    public string? DriverMobileNo { get; set; }
    public string? HelperName { get; set; }
    public CtmVehicleLoadStatus Status { get; set; }
    public string? Remarks { get; set; }
    public List<CtmVehicleLoadDetailDto> Details { get; set; } = [];
}

/// <summary>
/// One cylinder on a vehicle load; on save only CylinderId and Remarks are read.
/// </summary>
public class CtmVehicleLoadDetailDto
{
    public int LineNo { get; set; }
    public long CylinderId { get; set; }
    public string? CylinderName { get; set; }
    public string? QrCode { get; set; }
    public long ItemId { get; set; }
    public string? ItemName { get; set; }
    public long? UnitId { get; set; }
    public string? UnitSymbol { get; set; }
    public decimal? Capacity { get; set; }
    public long? OwnerLedgerId { get; set; }
    public string? OwnerName { get; set; }
    public CtmVehicleLoadDetailStatus Status { get; set; }
    public string? Remarks { get; set; }
}
