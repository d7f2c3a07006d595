/*
 * An inward cargo header and its detail lines record cargo received for a customer. They hold the
 * parties as account ledgers, package totals, origin and destination, an optional godown,
 * transport and carrier references, and the inward freight cost. Charges and tracking events hang
 * off the header. Shipments group inward cargos through LogisticsShipmentCargo, and outward detail
 * lines can point back to them.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.Logistics;

namespace IxneRex.Core.Entities.Logistics;

// Cargo received INTO our system from a supplier / origin - either destined for onward
// movement (export) or bound for our own godown (import).
public class LogisticsInwardCargo : BaseEntity
{
    public long LogisticsInwardCargoId { get; set; }
    public long BranchId { get; set; }

    public string InwardCargoNo { get; set; } = string.Empty;
    public DateOnly InwardDate { get; set; }

    /// <summary>
    /// Direction and TransportMode are non-nullable enums, so a new row carries each enum's zero
    /// value until it is set.
    /// </summary>
    public LogisticsDirection Direction { get; set; }
    public TransportMode TransportMode { get; set; }

    // The client whose cargo this is (origin side of a third-party movement).
    public long CustomerLedgerId { get; set; }
    public AccLedger CustomerLedger { get; set; } = null!;
    public long? ConsignorLedgerId { get; set; }
    public AccLedger? ConsignorLedger { get; set; }
    public long? ConsigneeLedgerId { get; set; }
    public AccLedger? ConsigneeLedger { get; set; }

    public string? CargoDescription { get; set; }
    /// <summary>
    /// Optional item id on the header with no navigation property; detail lines carry their own
    /// item ids as well.
    /// </summary>
    public long? InvItemId { get; set; }

    public PackageType PackageType { get; set; }
    public int NumberOfPackages { get; set; }
    public decimal Quantity { get; set; }
    public decimal ActualWeight { get; set; }
    /// <summary>
    /// Chargeable weight is kept separately from ActualWeight and is not computed here.
    /// </summary>
    public decimal ChargableWeight { get; set; }
    public decimal Cbm { get; set; }

    /// <summary>
    /// Origin is optional while Destination is required text; LogisticsDestinationId can link the
    /// destination to the master alongside it.
    /// </summary>
    public string? Origin { get; set; }
    public string Destination { get; set; } = string.Empty;
    public long? LogisticsDestinationId { get; set; }
    public LogisticsDestination? DestinationMaster { get; set; }

    /// <summary>
    /// Bare godown id with no navigation property.
    /// </summary>
    public long? InvGodownId { get; set; }

    public string? VehicleNo { get; set; }
    public string? TransporterName { get; set; }
    /// <summary>
    /// Free-text reference, not a key to LogisticsShipment; grouping into shipments goes through
    /// LogisticsShipmentCargo.
    /// </summary>
    public string? ShipmentReference { get; set; }

    public string? ContainerNo { get; set; }
    public ContainerType? ContainerType { get; set; }
    public string? SealNo { get; set; }
    public string? ShippingLine { get; set; }
    public string? Vessel { get; set; }
    public string? Voyage { get; set; }
    public string? FlightNumber { get; set; }
    public string? Airline { get; set; }
    public string? BillOfLading { get; set; }
    public string? AirWaybill { get; set; }
    public string? LrNumber { get; set; }
    public DateOnly? Etd { get; set; }
    public DateOnly? Eta { get; set; }

    /// <summary>
    /// Cost side of freight. Amount, basis and rate are stored as three independent values, and
    /// nothing in this class computes the cost from the rate and basis.
    /// </summary>
    public decimal InwardFreightCost { get; set; }
    public FreightBasis InwardFreightBasis { get; set; }
    public decimal InwardFreightRate { get; set; }

    /// <summary>
    /// Uses the same CargoStatus enum as outward cargo, while import cargo has ImportCargoStatus.
    /// </summary>
    public CargoStatus Status { get; set; }
    public string? Remarks { get; set; }

    public ICollection<LogisticsInwardCargoDetail> Details { get; set; } = new List<LogisticsInwardCargoDetail>();
    public ICollection<LogisticsCharge> Charges { get; set; } = new List<LogisticsCharge>();
    public ICollection<LogisticsTracking> TrackingEvents { get; set; } = new List<LogisticsTracking>();
}

/// <summary>
/// An inward detail line differs from an import line only by the Marks field. Like import lines, it
/// keeps no chargeable weight, and its values are not rolled into the header here.
/// </summary>
public class LogisticsInwardCargoDetail : BaseEntity
{
    public long LogisticsInwardCargoDetailId { get; set; }
    public long LogisticsInwardCargoId { get; set; }
    public LogisticsInwardCargo InwardCargo { get; set; } = null!;

    public int LineNo { get; set; }
    public string CargoDescription { get; set; } = string.Empty;
    public long? InvItemId { get; set; }

    public PackageType PackageType { get; set; }
    public int NumberOfPackages { get; set; }
    public decimal Quantity { get; set; }
    public decimal ActualWeight { get; set; }
    public decimal Cbm { get; set; }

    public string? Marks { get; set; }
    public string? Remarks { get; set; }
}
