/*
 * One accessory line on a service inward: which master accessory came in with the item, how many,
 * and in what condition.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Service;

public class SrvServiceInwardAccessory : BaseEntity
{
    public long SrvServiceInwardAccessoryId { get; set; }
    public long SrvServiceInwardId { get; set; }
    public SrvServiceInward Inward { get; set; } = null!;
    public long AccessoryId { get; set; }
    public SrvAccessory Accessory { get; set; } = null!;
    public decimal Quantity { get; set; }
    public string? Condition { get; set; }
    public string? Remarks { get; set; }
}
