/*
 * Read model for handing a serviced item back. It is linked to its inward and can also point to a
 * job, and it carries the returned accessory lines.
 */
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.DTOs.Service;

public class SrvServiceDeliveryDto
{
    public long SrvServiceDeliveryId { get; set; }
    public long SrvServiceInwardId { get; set; }
    public string? ServiceNumber { get; set; }
    public string? CustomerName { get; set; }
    public long? SrvServiceJobId { get; set; }
    public long BranchId { get; set; }
    /// <summary>
    /// Nullable here but not in SrvServiceDeliveryEntryDto, and Status below starts at Pending.
    /// </summary>
    public DateTime? DeliveryDate { get; set; }
    public SrvDeliveryStatus Status { get; set; } = SrvDeliveryStatus.Pending;
    public string? DeliveredTo { get; set; }
    public string? CustomerRepresentative { get; set; }
    public string? Remarks { get; set; }
    public List<SrvServiceDeliveryAccessoryDto> Accessories { get; set; } = new();
}
