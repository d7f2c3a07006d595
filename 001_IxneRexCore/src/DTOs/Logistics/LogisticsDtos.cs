/*
 * Carries logistics data as plain property bags: module-wide switches, freight rates per direction
 * and transport mode, destination masters, and inward cargo receipts whose header owns a list of
 * per-line cargo details. None of the classes holds logic; values are only set and read, so any
 * check or total between a cargo header and its lines has to be done by whoever fills them.
 * Several flags and the Details list start with non-default values, so a freshly constructed
 * object is already usable.
 */
using IxneRex.Core.Enums.Logistics;

namespace IxneRex.Core.DTOs.Logistics;

public class LogisticsConfigurationDto
{
    public long Id { get; set; }
    /// <summary>
    /// AutoGenerateNumbers, EnableConsolidation and EnableTracking start as true, while the three
    /// RequireContainerFor flags start as false, so a new configuration object has container checks
    /// off for sea, air and road.
    /// </summary>
    public bool AutoGenerateNumbers { get; set; } = true;
    public bool RequireContainerForSea { get; set; }
    public bool RequireContainerForAir { get; set; }
    public bool RequireContainerForRoad { get; set; }
    public bool EnableConsolidation { get; set; } = true;
    public bool EnableTracking { get; set; } = true;
    public string? Remarks { get; set; }
}

public class LogisticsFreightRateDto
{
    public long Id { get; set; }
    public LogisticsDirection Direction { get; set; }
    public TransportMode TransportMode { get; set; }
    public string Destination { get; set; } = string.Empty;   // free-text destination
    public FreightBasis Basis { get; set; }
    /// <summary>
    /// Rate and MinimumCharge are independent decimals; this class does not compute a charge from
    /// them or tie either one to Basis.
    /// </summary>
    public decimal Rate { get; set; }
    public string Currency { get; set; }
    public decimal MinimumCharge { get; set; }
    public DateOnly EffectiveFrom { get; set; }
    /// <summary>
    /// EffectiveTo is nullable while EffectiveFrom is required, so a rate can hold a start date
    /// with no end date, and nothing here checks that the end comes after the start.
    /// </summary>
    public DateOnly? EffectiveTo { get; set; }
    public bool IsActive { get; set; } = true;
    public string? Remarks { get; set; }
}

public class LogisticsDestinationDto
{
    public long Id { get; set; }
    public string DestinationCode { get; set; } = string.Empty;
    public string DestinationName { get; set; } = string.Empty;
    public string? Country { get; set; }
    public string? PortCode { get; set; }
    public string? AirportCode { get; set; }
    public bool IsActive { get; set; } = true;
    public string? Remarks { get; set; }
}

public class LogisticsInwardCargoDto
{
    public long Id { get; set; }
    public string InwardCargoNo { get; set; } = string.Empty;
    public LogisticsDirection Direction { get; set; }
    /// <summary>
    /// The default is read from the local clock when each instance is constructed, so an object
    /// created just before midnight keeps the earlier date even if it is saved after midnight.
    /// </summary>
    public DateOnly InwardDate { get; set; } = DateOnly.FromDateTime(DateTime.Today);
    public TransportMode TransportMode { get; set; }
    public long CustomerLedgerId { get; set; }

    public long? ConsignorLedgerId { get; set; }
    public long? ConsigneeLedgerId { get; set; }

    public string? CargoDescription { get; set; }
    public PackageType PackageType { get; set; }
    public int NumberOfPackages { get; set; }
    public decimal Quantity { get; set; }
    public decimal ActualWeight { get; set; }
    public decimal ChargableWeight { get; set; }
    public decimal Cbm { get; set; }
    public string? Origin { get; set; }
    /// <summary>
    /// Destination is free text defaulting to empty and sits beside the optional
    /// LogisticsDestinationId; the class keeps both without linking one to the other.
    /// </summary>
    public string Destination { get; set; } = string.Empty;
    public long? LogisticsDestinationId { get; set; }
    public long? InvGodownId { get; set; }

    public string? VehicleNo { get; set; }
    public string? TransporterName { get; set; }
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
    /// InwardFreightCost is stored apart from InwardFreightBasis and InwardFreightRate, and nothing
    /// in this class derives the cost from the rate.
    /// </summary>
    public decimal InwardFreightCost { get; set; }
    public FreightBasis InwardFreightBasis { get; set; }
    public decimal InwardFreightRate { get; set; }

    public CargoStatus Status { get; set; }
    public string? Remarks { get; set; }

    public string? CustomerName { get; set; }

    /// <summary>
    /// Details starts as an empty list, so callers can add lines without a null check; the header's
    /// package, weight and Cbm values are not summed from these lines here.
    /// </summary>
    public List<LogisticsInwardCargoDetailDto> Details { get; set; } = new();
}

public class LogisticsInwardCargoDetailDto
{
    public long Id { get; set; }
    /// <summary>
    /// LineNo is a plain int with no uniqueness or ordering enforced by the class.
    /// </summary>
    public int LineNo { get; set; }
    public long? InvItemId { get; set; }
    public string CargoDescription { get; set; } = string.Empty;
    public PackageType PackageType { get; set; }
    public int NumberOfPackages { get; set; }
    public decimal Quantity { get; set; }
    public decimal ActualWeight { get; set; }
    public decimal Cbm { get; set; }
    public string? Marks { get; set; }
    public string? Remarks { get; set; }
}
