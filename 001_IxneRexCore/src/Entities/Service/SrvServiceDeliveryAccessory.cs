/*
 * One accessory line on a delivery, holding how much of an accessory was received, how much was
 * returned, and its condition.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Service;

public class SrvServiceDeliveryAccessory : BaseEntity
{
    public long SrvServiceDeliveryAccessoryId { get; set; }
    public long SrvServiceDeliveryId { get; set; }
    public SrvServiceDelivery Delivery { get; set; } = null!;
    public long AccessoryId { get; set; }
    public SrvAccessory Accessory { get; set; } = null!;
    /// <summary>
    /// Both quantities are decimals, so fractional amounts can be stored.
    /// </summary>
    public decimal ReceivedQuantity { get; set; }
    public decimal ReturnedQuantity { get; set; }
    public string? Condition { get; set; }
    public string? Remarks { get; set; }
}
