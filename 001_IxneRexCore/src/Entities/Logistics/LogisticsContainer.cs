using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Logistics;

namespace IxneRex.Core.Entities.Logistics;

// A physical container, tracked across multiple shipments/voyages. Header container
// fields on Inward/Outward cargo remain for simple single-container traceability.
public class LogisticsContainer : BaseEntity
{
    /// <summary>
    /// Container master whose number, type and location live independently of any single cargo.
    /// </summary>
    public long LogisticsContainerId { get; set; }
    public long BranchId { get; set; }

    public string ContainerNumber { get; set; } = string.Empty;
    public ContainerType ContainerType { get; set; }
    public string? ShippingLine { get; set; }
    public string? SealNo { get; set; }
    public string? CurrentLocation { get; set; }

    public string? Remarks { get; set; }

    /// <summary>
    /// A container is reached both through cargo allocations and through shipment-container links,
    /// which are separate tables.
    /// </summary>
    public ICollection<LogisticsShipmentCargo> ShipmentCargos { get; set; } = new List<LogisticsShipmentCargo>();
    public ICollection<LogisticsShipmentContainer> ShipmentContainers { get; set; } = new List<LogisticsShipmentContainer>();
}
