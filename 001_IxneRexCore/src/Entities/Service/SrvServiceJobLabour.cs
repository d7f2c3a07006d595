using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Service;

/// <summary>
/// A single labour / time line inside a job card.
/// The technician fills Description + Hours + Rate. Amount = Hours * Rate (computed).
/// </summary>
public class SrvServiceJobLabour : BaseEntity
{
    public long SrvServiceJobLabourId { get; set; }
    public long SrvServiceJobId { get; set; }
    public SrvServiceJob Job { get; set; } = null!;

    public string? Description { get; set; }
    public long? TechnicianId { get; set; }
    public SrvTechnician? Technician { get; set; }

    /// <summary>
    /// Nullable so a flat-rate line can carry no hours; Amount then cannot come from Hours * Rate
    /// and has to be set another way.
    /// </summary>
    public decimal? Hours { get; set; }
    public decimal Rate { get; set; }
    /// <summary>
    /// Stored rather than computed on read. For example, 2.5 hours at 400 gives 1000. Recompute it
    /// whenever Hours or Rate changes.
    /// </summary>
    public decimal Amount { get; set; }   // Hours * Rate (billable calc, not GST-bearing)
    public string? Remarks { get; set; }
}
