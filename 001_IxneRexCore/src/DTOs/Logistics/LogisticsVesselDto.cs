/*
 * Carries a vessel master row. ShippingLine holds the line as free text, not an id, and IsActive
 * defaults to true.
 */
namespace IxneRex.Core.DTOs.Logistics;

/// <summary>
/// Vessel master row.
/// </summary>
public class LogisticsVesselDto
{
    public long Id { get; set; }
    public string VesselName { get; set; } = string.Empty;
    public string? VesselCode { get; set; }
    public string? ImoNumber { get; set; }
    public string? ShippingLine { get; set; }
    public bool IsActive { get; set; } = true;
    public string? Remarks { get; set; }
}
