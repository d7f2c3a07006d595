namespace IxneRex.Core.DTOs.Owner;

/// <summary>
/// One driver's state on the dashboard: OnDelivery, Available or Offline.
/// </summary>
public class OwnerDriverStatusDto
{
    public long UserId { get; set; }
    public string DriverName { get; set; } = string.Empty;
    public string? MobileNo { get; set; }
    public DateTime? LastSeenOn { get; set; }
    public string Status { get; set; } = string.Empty;
    public int AssignedOrders { get; set; }
    public int DeliveredOrders { get; set; }
    public string? CurrentLoadRefNo { get; set; }
}
