/*
 * An outward cargo header and its lines describe cargo booked to leave for a customer. The header
 * can be placed on a shipment through a direct nullable shipment id and is priced by outward
 * freight revenue, basis and rate. Each detail line can name the inward cargo it came from, so
 * goods can be traced line by line from receipt to dispatch.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Logistics;

namespace IxneRex.Core.Entities.Logistics;

// Cargo booked for movement OUT of our system. One inward cargo is received first and
// may later be grouped (many-to-one or many-to-many) into a shipment together with other
// cargos going to the same destination.
public class LogisticsOutwardCargo : BaseEntity
{
    public long LogisticsOutwardCargoId { get; set; }
    public long BranchId { get; set; }

    public string OutwardCargoNo { get; set; } = string.Empty;
    public DateOnly OutwardDate { get; set; }

    public LogisticsDirection Direction { get; set; }
    public TransportMode TransportMode { get; set; }

    /// <summary>
    /// A single nullable key, so an outward cargo sits on at most one shipment. Inward cargo
    /// instead joins shipments many-to-many through LogisticsShipmentCargo.
    /// </summary>
    public long? LogisticsShipmentId { get; set; }
    public LogisticsShipment? Shipment { get; set; }

    public string Destination { get; set; } = string.Empty;
    public long? LogisticsDestinationId { get; set; }
    public LogisticsDestination? DestinationMaster { get; set; }

    /// <summary>
    /// Required customer ledger; unlike inward and import cargo, no consignor or consignee ledger
    /// is kept.
    /// </summary>
    public long CustomerLedgerId { get; set; }
    public AccLedger CustomerLedger { get; set; } = null!;
    public string? CargoDescription { get; set; }

    public PackageType PackageType { get; set; }
    public int NumberOfPackages { get; set; }
    public decimal Quantity { get; set; }
    public decimal ActualWeight { get; set; }
    public decimal ChargableWeight { get; set; }
    public decimal Cbm { get; set; }

    public string? VehicleNo { get; set; }
    public string? TransporterName { get; set; }

    /// <summary>
    /// Revenue counterpart of InwardFreightCost; the three values are stored independently and none
    /// is derived from the others here.
    /// </summary>
    public decimal OutwardFreightRevenue { get; set; }
    public FreightBasis OutwardFreightBasis { get; set; }
    public decimal OutwardFreightRate { get; set; }

    public CargoStatus Status { get; set; }
    public string? Remarks { get; set; }

    public ICollection<LogisticsOutwardCargoDetail> Details { get; set; } = new List<LogisticsOutwardCargoDetail>();
    public ICollection<LogisticsCharge> Charges { get; set; } = new List<LogisticsCharge>();
    public ICollection<LogisticsTracking> TrackingEvents { get; set; } = new List<LogisticsTracking>();
}

/// <summary>
/// Line of an outward cargo. Both the inward cargo link and the item id are optional, so a line can
/// exist with no recorded source.
/// </summary>
public class LogisticsOutwardCargoDetail : BaseEntity
{
    public long LogisticsOutwardCargoDetailId { get; set; }
    public long LogisticsOutwardCargoId { get; set; }
    public LogisticsOutwardCargo OutwardCargo { get; set; } = null!;

    public int LineNo { get; set; }
    public string CargoDescription { get; set; } = string.Empty;

    // Explicit traceability - which inward cargo line each outward line came from.
    public long? LogisticsInwardCargoId { get; set; }
    public LogisticsInwardCargo? InwardCargo { get; set; }
    public long? InvItemId { get; set; }

    public PackageType PackageType { get; set; }
    public int NumberOfPackages { get; set; }
    public decimal Quantity { get; set; }
    public decimal ActualWeight { get; set; }
    public decimal Cbm { get; set; }

    public string? Remarks { get; set; }
}
