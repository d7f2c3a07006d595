/*
 * One vehicle load in a branch: the vehicle, an optional driver user with driver and helper
 * details, an optional party ledger, a load status and remarks. Each cylinder carried is a
 * CtmVehicleLoadDetail in Details.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.CTMS;

namespace IxneRex.Core.Entities.CTMS;

/// <summary>
/// Cylinders loaded on a vehicle for delivery by a driver.
/// </summary>
public class CtmVehicleLoad : BaseEntity
{
    public long CtmVehicleLoadId { get; set; }
    /// <summary>
    /// Declared here so that it is mapped; it hides the unmapped BranchId of BaseEntity.
    /// </summary>
    public long BranchId { get; set; }
    public string RefNo { get; set; } = string.Empty;
    public DateTime LoadDate { get; set; }
    public string? FYear { get; set; }
    public long VehicleId { get; set; }
    public CtmVehicle? Vehicle { get; set; }
    public long? DriverUserId { get; set; }
    public AdmUser? DriverUser { get; set; }
    public string? DriverName { get; set; }
    public string? DriverMobileNo { get; set; }
    public string? HelperName { get; set; }
    public string? TruckNo { get; set; }
    public long? LedgerId { get; set; }
    public AccLedger? Ledger { get; set; }
    public CtmVehicleLoadStatus Status { get; set; }
    public string? Remarks { get; set; }
    public ICollection<CtmVehicleLoadDetail> Details { get; set; } = new List<CtmVehicleLoadDetail>();
}
