/*
 * Read row for an accessory received with a service inward, with its quantity, condition and
 * display name.
 */
namespace IxneRex.Core.DTOs.Service;

public class SrvServiceInwardAccessoryDto
{
    public long SrvServiceInwardAccessoryId { get; set; }
    public long AccessoryId { get; set; }
    public string? AccessoryName { get; set; }
    public decimal Quantity { get; set; }
    public string? Condition { get; set; }
    public string? Remarks { get; set; }
}
