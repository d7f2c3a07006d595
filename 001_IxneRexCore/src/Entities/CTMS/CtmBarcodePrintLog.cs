using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.CTMS;

/// <summary>
/// One printed cylinder label, with the name and QR code as printed.
/// </summary>
public class CtmBarcodePrintLog : BaseEntity
{
    public long CtmBarcodePrintLogId { get; set; }
    public long CylinderId { get; set; }
    public CtmCylinder Cylinder { get; set; } = null!;
    public string? CylinderName { get; set; }
    public string? QrCode { get; set; }
}
