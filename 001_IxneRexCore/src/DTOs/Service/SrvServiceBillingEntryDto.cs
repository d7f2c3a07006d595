namespace IxneRex.Core.DTOs.Service;

/// <summary>
/// Input for a bill. Only the job, date and remarks are taken; the amounts come from the job card.
/// </summary>
public class SrvServiceBillingEntryDto
{
    public long SrvServiceBillingId { get; set; }
    public long? SrvServiceJobId { get; set; }
    public DateTime BillingDate { get; set; } = DateTime.Today;
    public string? Remarks { get; set; }
}
