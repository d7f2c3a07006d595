/*
 * Records the hand-back of an item received through a service inward, optionally tied to a job. It
 * holds the delivery date, the recipient and a status, plus accessory lines showing what was
 * returned.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.Entities.Service;

public class SrvServiceDelivery : BaseEntity
{
    public long SrvServiceDeliveryId { get; set; }
    public long SrvServiceInwardId { get; set; }
    public SrvServiceInward Inward { get; set; } = null!;
    public long? SrvServiceJobId { get; set; }
    public SrvServiceJob Job { get; set; } = null!;
    public long BranchId { get; set; }
    public DateTime? DeliveryDate { get; set; }
    public string? DeliveredTo { get; set; }
    public string? CustomerRepresentative { get; set; }
    public string? Remarks { get; set; }
    public SrvDeliveryStatus Status { get; set; } = SrvDeliveryStatus.Pending;
    /// <summary>
    /// The list starts empty, never null.
    /// </summary>
    public ICollection<SrvServiceDeliveryAccessory> Accessories { get; set; } = new List<SrvServiceDeliveryAccessory>();
}
