/*
 * Editable delivery record. Unlike the read model, a new instance starts as Delivered, dated
 * midnight of the local day it is created, with an empty accessory list ready for lines.
 */
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.DTOs.Service;

public class SrvServiceDeliveryEntryDto
{
    public long SrvServiceDeliveryId { get; set; }
    public long SrvServiceInwardId { get; set; }
    public long? SrvServiceJobId { get; set; }
    public DateTime DeliveryDate { get; set; } = DateTime.Today;
    public SrvDeliveryStatus Status { get; set; } = SrvDeliveryStatus.Delivered;
    public string? DeliveredTo { get; set; }
    public string? CustomerRepresentative { get; set; }
    public string? Remarks { get; set; }
    public List<SrvServiceDeliveryAccessoryEntryDto> Accessories { get; set; } = new();
}
