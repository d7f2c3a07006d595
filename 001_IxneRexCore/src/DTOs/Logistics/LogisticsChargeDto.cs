using IxneRex.Core.Enums.Logistics;

namespace IxneRex.Core.DTOs.Logistics;

/// <summary>
/// A charge against a shipment or a cargo record; the link ids say which.
/// </summary>
public class LogisticsChargeDto
{
    public long Id { get; set; }
    public ChargeType ChargeType { get; set; }
    public string ChargeName { get; set; } = string.Empty;
    public decimal Amount { get; set; }
    public bool IsCost { get; set; }
    public bool IsRevenue { get; set; }
    public long? LogisticsInwardCargoId { get; set; }
    public long? LogisticsOutwardCargoId { get; set; }
    public long? LogisticsShipmentId { get; set; }
    public long? LogisticsImportCargoId { get; set; }
    public string? Remarks { get; set; }
}
