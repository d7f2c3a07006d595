/*
 * Carries an outward cargo header, its freight revenue fields and its detail lines as plain
 * settable properties. A header may point at a shipment through LogisticsShipmentId. Each detail
 * line may point at an inward cargo, which links what is shipped out to what came in.
 */
using IxneRex.Core.Enums.Logistics;

namespace IxneRex.Core.DTOs.Logistics;

/// <summary>
/// Outward cargo with its freight revenue and detail lines.
/// </summary>
public class LogisticsOutwardCargoDto
{
    public long Id { get; set; }
    public string OutwardCargoNo { get; set; } = string.Empty;
    /// <summary>
    /// Defaults to the local machine's date at the moment the object is constructed.
    /// </summary>
    public DateOnly OutwardDate { get; set; } = DateOnly.FromDateTime(DateTime.Today);
    public LogisticsDirection Direction { get; set; }
    public TransportMode TransportMode { get; set; }
    public long? LogisticsShipmentId { get; set; }
    public string Destination { get; set; } = string.Empty;
    public long? LogisticsDestinationId { get; set; }
    /// <summary>
    /// This id is non-nullable, so a header without a customer reads as 0.
    /// </summary>
    public long CustomerLedgerId { get; set; }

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
    /// Revenue, basis and rate are stored side by side. Nothing here derives one from the others,
    /// so the code that fills the DTO keeps them in step.
    /// </summary>
    public decimal OutwardFreightRevenue { get; set; }
    public FreightBasis OutwardFreightBasis { get; set; }
    public decimal OutwardFreightRate { get; set; }

    public CargoStatus Status { get; set; }
    public string? Remarks { get; set; }

    public string? CustomerName { get; set; }

    /// <summary>
    /// Initialised to an empty list, so an outward cargo with no lines still enumerates.
    /// </summary>
    public List<LogisticsOutwardCargoDetailDto> Details { get; set; } = new();
}

/// <summary>
/// One outward cargo line, optionally tied to the inward cargo it ships.
/// </summary>
public class LogisticsOutwardCargoDetailDto
{
    public long Id { get; set; }
    public int LineNo { get; set; }
    public long? LogisticsInwardCargoId { get; set; }
    public long? InvItemId { get; set; }
    public string CargoDescription { get; set; } = string.Empty;
    public PackageType PackageType { get; set; }
    public int NumberOfPackages { get; set; }
    public decimal Quantity { get; set; }
    public decimal ActualWeight { get; set; }
    public decimal Cbm { get; set; }
    public string? Remarks { get; set; }
}
