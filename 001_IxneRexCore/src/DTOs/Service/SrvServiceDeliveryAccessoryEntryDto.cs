/*
 * Editable accessory line for a delivery, holding only the accessory reference, the two quantities
 * and notes, with no delivery ID or name.
 */
namespace IxneRex.Core.DTOs.Service;

public class SrvServiceDeliveryAccessoryEntryDto
{
    public long SrvServiceDeliveryAccessoryId { get; set; }
    public long AccessoryId { get; set; }
    public decimal ReceivedQuantity { get; set; }
    public decimal ReturnedQuantity { get; set; }
    public string? Condition { get; set; }
    public string? Remarks { get; set; }
}
