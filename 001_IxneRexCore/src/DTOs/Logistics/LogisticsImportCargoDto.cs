/*
 * Carries an import cargo record and its detail lines as plain settable properties, with no logic
 * of its own. The header holds the parties as ledger ids. Sea fields (container, vessel, voyage)
 * and air fields (flight, airline) sit side by side, so one type serves any TransportMode.
 * ImporterName is a display value carried beside ImporterLedgerId.
 */
using IxneRex.Core.Enums.Logistics;

namespace IxneRex.Core.DTOs.Logistics;

/// <summary>
/// Import cargo with its carrier, clearance and delivery details and its detail lines.
/// </summary>
public class LogisticsImportCargoDto
{
    public long Id { get; set; }
    public string ImportCargoNo { get; set; } = string.Empty;
    /// <summary>
    /// The default is read from the local clock when the object is created, so a DTO built just
    /// before midnight keeps that day's date.
    /// </summary>
    public DateOnly ImportDate { get; set; } = DateOnly.FromDateTime(DateTime.Today);
    public TransportMode TransportMode { get; set; }
    /// <summary>
    /// This id is non-nullable, so an unset importer reads as 0, unlike the optional supplier,
    /// consignee and transporter ids.
    /// </summary>
    public long ImporterLedgerId { get; set; }

    public long? SupplierLedgerId { get; set; }
    public long? ConsigneeLedgerId { get; set; }

    public string? CargoDescription { get; set; }
    public string Origin { get; set; } = string.Empty;
    public string Destination { get; set; } = string.Empty;
    public long? LogisticsDestinationId { get; set; }
    public PackageType PackageType { get; set; }
    public int NumberOfPackages { get; set; }
    public decimal Quantity { get; set; }
    public decimal ActualWeight { get; set; }
    public decimal ChargableWeight { get; set; }
    public decimal Cbm { get; set; }

    public string? ContainerNo { get; set; }
    /// <summary>
    /// This type is nullable here, so a cargo with no container keeps no type, whereas the
    /// container master's ContainerType is not nullable.
    /// </summary>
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

    public ClearanceResponsibility ClearanceResponsibility { get; set; }
    public ClearanceStatus ClearanceStatus { get; set; }
    public string? CustomsReference { get; set; }
    public DateOnly? ClearanceDate { get; set; }

    public long? TransporterLedgerId { get; set; }
    public string? VehicleNo { get; set; }
    public DateOnly? ExpectedDeliveryDate { get; set; }
    public DateOnly? ActualDeliveryDate { get; set; }
    public bool ProofOfDeliveryReceived { get; set; }

    public ImportCargoStatus Status { get; set; }
    public string? Remarks { get; set; }

    public string? ImporterName { get; set; }

    /// <summary>
    /// Starts as an empty list, not null, so callers can add lines or enumerate without a null
    /// check unless the setter is given null.
    /// </summary>
    public List<LogisticsImportCargoDetailDto> Details { get; set; } = new();
}

/// <summary>
/// One import cargo line.
/// </summary>
public class LogisticsImportCargoDetailDto
{
    public long Id { get; set; }
    public int LineNo { get; set; }
    public long? InvItemId { get; set; }
    public string CargoDescription { get; set; } = string.Empty;
    public PackageType PackageType { get; set; }
    public int NumberOfPackages { get; set; }
    public decimal Quantity { get; set; }
    public decimal ActualWeight { get; set; }
    public decimal Cbm { get; set; }
    public string? Remarks { get; set; }
}
