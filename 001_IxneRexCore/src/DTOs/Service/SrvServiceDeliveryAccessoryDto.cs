/*
 * Read row for one accessory on a service delivery, with the quantity received beside the quantity
 * returned and the accessory name for display.
 */
namespace IxneRex.Core.DTOs.Service;

public class SrvServiceDeliveryAccessoryDto
{
    public long SrvServiceDeliveryAccessoryId { get; set; }
    public long SrvServiceDeliveryId { get; set; }
    public long AccessoryId { get; set; }
    public string? AccessoryName { get; set; }
    public decimal ReceivedQuantity { get; set; }
    public decimal ReturnedQuantity { get; set; }
    public string? Condition { get; set; }
    public string? Remarks { get; set; }
}
