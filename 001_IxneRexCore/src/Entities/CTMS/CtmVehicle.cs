using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.CTMS;

/// <summary>
/// Vehicle master for cylinder deliveries.
/// </summary>
public class CtmVehicle : MasterEntity
{
    public long CtmVehicleId { get; set; }
    public long BranchId { get; set; }
    public string VehicleNumber { get; set; } = string.Empty;
    public string VehicleType { get; set; } = string.Empty;
    public string? DriverName { get; set; }
    public string? DriverMobileNo { get; set; }
    public string? HelperName { get; set; }
    /// <summary>
    /// Null when the vehicle has no default driver user.
    /// </summary>
    public long? DefaultDriverUserId { get; set; }
    public AdmUser? DefaultDriverUser { get; set; }
    public string? Remarks { get; set; }
    public ICollection<CtmVehicleLoad> Loads { get; set; } = new List<CtmVehicleLoad>();
}
