using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.CTMS;

/// <summary>
/// Alert raised on a vehicle load, optionally about one cylinder.
/// </summary>
public class CtmDeliveryAlert : BaseEntity
{
    public long CtmDeliveryAlertId { get; set; }
    public long CtmVehicleLoadId { get; set; }
    public CtmVehicleLoad VehicleLoad { get; set; } = null!;
    public long? CylinderId { get; set; }
    public CtmCylinder? Cylinder { get; set; }
    public string? CylinderName { get; set; }
    public string? Message { get; set; }
    public string? ResolvedBy { get; set; }
}
