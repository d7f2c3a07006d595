namespace IxneRex.Core.DTOs.Service;

/// <summary>
/// Dashboard row: number of open jobs held by one technician.
/// </summary>
public class SrvTechnicianLoadRowDto
{
    public long TechnicianId { get; set; }
    public string TechnicianName { get; set; } = "";
    public int JobCount { get; set; }
}
