using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Logistics;

namespace IxneRex.Core.Entities.Logistics;

// A charge / freight / commission line attached to either an inward cargo, an
// outward cargo, an import cargo, or a shipment. Exactly one of those links is set.
// A charge can be both a cost (paid to a third party) and a revenue (billed to the
// customer) - the flags drive how it is billed and booked.
public class LogisticsCharge : BaseEntity
{
    public long LogisticsChargeId { get; set; }
    public long BranchId { get; set; }

    public ChargeType ChargeType { get; set; }
    public string ChargeName { get; set; } = string.Empty;
    /// <summary>
    /// Amount is stored without a currency field of its own.
    /// </summary>
    public decimal Amount { get; set; }

    /// <summary>
    /// Both flags may be true together; if both are false the line is neither billed nor costed.
    /// </summary>
    public bool IsCost { get; set; }
    public bool IsRevenue { get; set; }

    /// <summary>
    /// All four links are nullable, so nothing here enforces the one-link rule; it must be checked
    /// where charges are created.
    /// </summary>
    public long? LogisticsInwardCargoId { get; set; }
    public LogisticsInwardCargo? InwardCargo { get; set; }
    public long? LogisticsOutwardCargoId { get; set; }
    public LogisticsOutwardCargo? OutwardCargo { get; set; }
    public long? LogisticsShipmentId { get; set; }
    public LogisticsShipment? Shipment { get; set; }
    public long? LogisticsImportCargoId { get; set; }
    public LogisticsImportCargo? ImportCargo { get; set; }

    public string? Remarks { get; set; }
}
