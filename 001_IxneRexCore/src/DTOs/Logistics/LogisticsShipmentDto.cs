/*
 * Carries a shipment with its routing points, carrier references, planned and actual dates, totals
 * and container links as plain settable properties. Each LogisticsShipmentContainerDto names its
 * shipment and a container master row by id, with ContainerNumber and SealNo carried alongside.
 */
using IxneRex.Core.Enums.Logistics;

namespace IxneRex.Core.DTOs.Logistics;

/// <summary>
/// A shipment with its routing, carrier references, totals and containers.
/// </summary>
public class LogisticsShipmentDto
{
    public long Id { get; set; }
    public string ShipmentNo { get; set; } = string.Empty;
    /// <summary>
    /// Defaults to the local date at the moment the object is created.
    /// </summary>
    public DateOnly ShipmentDate { get; set; } = DateOnly.FromDateTime(DateTime.Today);
    public LogisticsDirection Direction { get; set; }
    public TransportMode TransportMode { get; set; }
    public string Destination { get; set; } = string.Empty;
    public long? LogisticsDestinationId { get; set; }
    public string? Origin { get; set; }
    public string? PlaceOfReceipt { get; set; }
    public string? PortOfLoading { get; set; }
    public string? PortOfDischarge { get; set; }
    public string? PlaceOfDelivery { get; set; }
    /// <summary>
    /// This id is optional here, unlike the outward cargo's customer id. CustomerName is carried
    /// for display beside it.
    /// </summary>
    public long? CustomerLedgerId { get; set; }
    public string? CustomerName { get; set; }

    public string? ShippingLine { get; set; }
    public string? Vessel { get; set; }
    public string? Voyage { get; set; }
    public string? FlightNumber { get; set; }
    public string? Airline { get; set; }
    public string? BillOfLading { get; set; }
    public string? AirWaybill { get; set; }
    public string? BookingReference { get; set; }

    public DateOnly? Etd { get; set; }
    public DateOnly? Eta { get; set; }
    public DateOnly? ActualDeparture { get; set; }
    public DateOnly? ActualArrival { get; set; }

    /// <summary>
    /// These totals are plain fields. Nothing in this type sums them from containers or cargo, so
    /// whoever fills the DTO supplies them.
    /// </summary>
    public decimal TotalWeight { get; set; }
    public decimal TotalCbm { get; set; }
    public int TotalPackages { get; set; }

    public ShipmentStatus Status { get; set; }
    public string? Remarks { get; set; }

    /// <summary>
    /// Starts as an empty list, so a shipment with no containers enumerates without a null check.
    /// </summary>
    public List<LogisticsShipmentContainerDto> Containers { get; set; } = new();
}

/// <summary>
/// A container on a shipment; ContainerNumber is read from the container master for display.
/// </summary>
public class LogisticsShipmentContainerDto
{
    public long Id { get; set; }
    public long LogisticsShipmentId { get; set; }
    public long LogisticsContainerId { get; set; }
    public string? ContainerNumber { get; set; }
    public string? SealNo { get; set; }
}
