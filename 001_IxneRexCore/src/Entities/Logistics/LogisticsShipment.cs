/*
 * A shipment header with two link entities. The header holds route points, carrier references,
 * planned and actual dates, and stored totals. LogisticsShipmentCargo ties inward cargos to a
 * shipment with the weight, CBM and packages each one contributes. LogisticsShipmentContainer ties
 * containers to it with a seal for each link. Charges and tracking events attach to the header,
 * and outward cargos point to it through their own shipment id.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Logistics;

namespace IxneRex.Core.Entities.Logistics;

// A movement / load plan (consolidation) grouping one or more cargos under common
// transport + route details.
public class LogisticsShipment : BaseEntity
{
    public long LogisticsShipmentId { get; set; }
    public long BranchId { get; set; }

    public string ShipmentNo { get; set; } = string.Empty;
    public DateOnly ShipmentDate { get; set; }

    public LogisticsDirection Direction { get; set; }
    public TransportMode TransportMode { get; set; }

    /// <summary>
    /// The destination master link is optional while the Destination text is required, matching the
    /// cargo entities.
    /// </summary>
    public long? LogisticsDestinationId { get; set; }
    public LogisticsDestination? DestinationMaster { get; set; }

    public string? Origin { get; set; }
    public string Destination { get; set; } = string.Empty;

    /// <summary>
    /// Four optional route points from receipt to delivery, all free text next to Origin and
    /// Destination.
    /// </summary>
    public string? PlaceOfReceipt { get; set; }
    public string? PortOfLoading { get; set; }
    public string? PortOfDischarge { get; set; }
    public string? PlaceOfDelivery { get; set; }

    /// <summary>
    /// Optional here, unlike the cargo headers, where the customer ledger is required.
    /// </summary>
    public long? CustomerLedgerId { get; set; }
    public AccLedger? CustomerLedger { get; set; }

    public string? ShippingLine { get; set; }
    public string? Vessel { get; set; }
    public string? Voyage { get; set; }
    public string? FlightNumber { get; set; }
    public string? Airline { get; set; }
    public string? BillOfLading { get; set; }
    public string? AirWaybill { get; set; }
    public string? BookingReference { get; set; }

    /// <summary>
    /// Planned Etd and Eta sit beside the actual departure and arrival dates; all four are
    /// optional.
    /// </summary>
    public DateOnly? Etd { get; set; }
    public DateOnly? Eta { get; set; }
    public DateOnly? ActualDeparture { get; set; }
    public DateOnly? ActualArrival { get; set; }

    /// <summary>
    /// Stored totals; nothing in this class sums them from the allocations in CargoLinks. With
    /// links allocating 120 kg and 80 kg, TotalWeight reads 200 only if that value is written.
    /// </summary>
    public decimal TotalWeight { get; set; }
    public decimal TotalCbm { get; set; }
    public int TotalPackages { get; set; }

    public ShipmentStatus Status { get; set; }
    public string? Remarks { get; set; }

    public ICollection<LogisticsShipmentCargo> CargoLinks { get; set; } = new List<LogisticsShipmentCargo>();
    public ICollection<LogisticsShipmentContainer> ShipmentContainers { get; set; } = new List<LogisticsShipmentContainer>();
    public ICollection<LogisticsCharge> Charges { get; set; } = new List<LogisticsCharge>();
    public ICollection<LogisticsTracking> TrackingEvents { get; set; } = new List<LogisticsTracking>();
}

// Link between a shipment and one of its containers, with an optional seal number.
public class LogisticsShipmentContainer : BaseEntity
{
    public long LogisticsShipmentContainerId { get; set; }
    public long LogisticsShipmentId { get; set; }
    public LogisticsShipment Shipment { get; set; } = null!;
    public long LogisticsContainerId { get; set; }
    public LogisticsContainer Container { get; set; } = null!;
    /// <summary>
    /// Seal for this shipment link, kept apart from the container master's own SealNo.
    /// </summary>
    public string? SealNo { get; set; }
}

// Many-to-many link between a shipment and the inward cargos grouped into it, with
// the weight / CBM / packages each cargo contributes.
public class LogisticsShipmentCargo : BaseEntity
{
    public long LogisticsShipmentCargoId { get; set; }

    public long LogisticsShipmentId { get; set; }
    public LogisticsShipment Shipment { get; set; } = null!;

    public long LogisticsInwardCargoId { get; set; }
    public LogisticsInwardCargo InwardCargo { get; set; } = null!;

    // Optional physical container (tracked independently of the shipment).
    public long? LogisticsContainerId { get; set; }
    /// <summary>
    /// A per-cargo container choice. Nothing here requires it to be one of the shipment's
    /// ShipmentContainers.
    /// </summary>
    public LogisticsContainer? Container { get; set; }

    /// <summary>
    /// The share of the inward cargo placed in this shipment, stored as given and not checked here
    /// against the inward cargo's own weight, CBM or package count.
    /// </summary>
    public decimal AllocatedWeight { get; set; }
    public decimal AllocatedCbm { get; set; }
    public int AllocatedPackages { get; set; }
}
