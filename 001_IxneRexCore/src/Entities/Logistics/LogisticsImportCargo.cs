/*
 * Two entities model one import job: a header and its numbered detail lines. The header holds the
 * parties as account ledger links, the route, package totals, carrier references, customs
 * clearance and delivery state. Charges and tracking events belong to the header and point back to
 * it through their own nullable import cargo id. Only the importer ledger is required; the
 * supplier, consignee and transporter ledgers are optional.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Logistics;

namespace IxneRex.Core.Entities.Logistics;

// A cargo we IMPORT (bring in) on behalf of an importer client: received at origin,
// moved under our bond, cleared through customs and delivered to the destination / final
// recipient - the import counterpart of the LogisticsOutwardCargo (export) chain.
public class LogisticsImportCargo : BaseEntity
{
    public long LogisticsImportCargoId { get; set; }
    public long BranchId { get; set; }

    public string ImportCargoNo { get; set; } = string.Empty;
    public DateOnly ImportDate { get; set; }

    public TransportMode TransportMode { get; set; }

    /// <summary>
    /// Required importer ledger. The navigation is typed non-nullable but starts as null!, so it
    /// has no value until it is set or loaded.
    /// </summary>
    public long ImporterLedgerId { get; set; }
    public AccLedger ImporterLedger { get; set; } = null!;
    public long? SupplierLedgerId { get; set; }
    public AccLedger? SupplierLedger { get; set; }
    public long? ConsigneeLedgerId { get; set; }
    public AccLedger? ConsigneeLedger { get; set; }

    public string? CargoDescription { get; set; }

    /// <summary>
    /// Origin and Destination are both required text here, while inward cargo leaves Origin
    /// optional; LogisticsDestinationId can add a link to the destination master.
    /// </summary>
    public string Origin { get; set; } = string.Empty;
    public string Destination { get; set; } = string.Empty;
    public long? LogisticsDestinationId { get; set; }
    public LogisticsDestination? DestinationMaster { get; set; }

    public PackageType PackageType { get; set; }
    public int NumberOfPackages { get; set; }
    public decimal Quantity { get; set; }
    public decimal ActualWeight { get; set; }
    /// <summary>
    /// Chargeable weight is stored next to ActualWeight, and nothing in this class derives one from
    /// the other.
    /// </summary>
    public decimal ChargableWeight { get; set; }
    public decimal Cbm { get; set; }

    /// <summary>
    /// Single-container and carrier header fields, kept apart from the LogisticsContainer master;
    /// the sea, air and road references all sit side by side and every one is optional.
    /// </summary>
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
    public DateOnly? Eta { get; set; }
    public DateOnly? ActualArrival { get; set; }

    /// <summary>
    /// Both enums are non-nullable, so a new row takes each enum's zero value until it is set.
    /// </summary>
    public ClearanceResponsibility ClearanceResponsibility { get; set; }
    public ClearanceStatus ClearanceStatus { get; set; }
    public string? CustomsReference { get; set; }
    public DateOnly? ClearanceDate { get; set; }

    public long? TransporterLedgerId { get; set; }
    public AccLedger? TransporterLedger { get; set; }
    public string? VehicleNo { get; set; }
    public DateOnly? ExpectedDeliveryDate { get; set; }
    public DateOnly? ActualDeliveryDate { get; set; }
    /// <summary>
    /// A plain flag that starts false on a new row, with no link to ActualDeliveryDate.
    /// </summary>
    public bool ProofOfDeliveryReceived { get; set; }

    public ImportCargoStatus Status { get; set; }
    public string? Remarks { get; set; }

    public ICollection<LogisticsImportCargoDetail> Details { get; set; } = new List<LogisticsImportCargoDetail>();
    public ICollection<LogisticsCharge> Charges { get; set; } = new List<LogisticsCharge>();
    public ICollection<LogisticsTracking> TrackingEvents { get; set; } = new List<LogisticsTracking>();
}

/// <summary>
/// One line of an import cargo, ordered by LineNo. Its package, quantity, weight and CBM fields
/// mirror the header's but are not summed into it here, and lines keep no chargeable weight.
/// </summary>
public class LogisticsImportCargoDetail : BaseEntity
{
    public long LogisticsImportCargoDetailId { get; set; }
    public long LogisticsImportCargoId { get; set; }
    public LogisticsImportCargo ImportCargo { get; set; } = null!;

    public int LineNo { get; set; }
    public string CargoDescription { get; set; } = string.Empty;
    /// <summary>
    /// Optional item id with no navigation property.
    /// </summary>
    public long? InvItemId { get; set; }

    public PackageType PackageType { get; set; }
    public int NumberOfPackages { get; set; }
    public decimal Quantity { get; set; }
    public decimal ActualWeight { get; set; }
    public decimal Cbm { get; set; }

    public string? Remarks { get; set; }
}
