namespace IxneRex.Core.DTOs.Service;

/// <summary>
/// Input row for a labour line on a job card.
/// </summary>
public class SrvServiceJobLabourEntryDto
{
    public string? Description { get; set; }
    public long? TechnicianId { get; set; }
    public decimal? Hours { get; set; }
    public decimal Rate { get; set; }
    public decimal Amount { get; set; }
    public string? Remarks { get; set; }
}
