/*
 * Carries a shipping line master row. ShippingLineName is the only non-nullable text, and IsActive
 * starts true, so a new row is active unless cleared.
 */
namespace IxneRex.Core.DTOs.Logistics;

/// <summary>
/// Shipping line master row.
/// </summary>
public class LogisticsShippingLineDto
{
    public long Id { get; set; }
    public string ShippingLineName { get; set; } = string.Empty;
    public string? ShippingLineCode { get; set; }
    public string? ContactPerson { get; set; }
    public string? Phone { get; set; }
    public string? Email { get; set; }
    public bool IsActive { get; set; } = true;
    public string? Remarks { get; set; }
}
