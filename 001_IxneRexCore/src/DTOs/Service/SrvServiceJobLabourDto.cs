/*
 * Read row for one labour line on a service job, with its description, optional technician, hours,
 * rate and amount.
 */
namespace IxneRex.Core.DTOs.Service;

public class SrvServiceJobLabourDto
{
    public long SrvServiceJobLabourId { get; set; }
    public long SrvServiceJobId { get; set; }
    public string? Description { get; set; }
    public long? TechnicianId { get; set; }
    public string? TechnicianName { get; set; }
    /// <summary>
    /// Hours may be null while Rate and Amount always hold a value; Amount is stored, not worked
    /// out from them here.
    /// </summary>
    public decimal? Hours { get; set; }
    public decimal Rate { get; set; }
    public decimal Amount { get; set; }
    public string? Remarks { get; set; }
}
