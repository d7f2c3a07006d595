using System.ComponentModel.DataAnnotations;
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Administration;

/// <summary>
/// A company's financial year; one is flagged current, and a closed year takes no new postings.
/// </summary>
public class AdmFinancialYear : BaseEntity
{
    [Key]
    public long FinancialYearId { get; set; }
    public long CompanyId { get; set; }
    public string FinancialYearCode { get; set; } = string.Empty;
    public string FinancialYearName { get; set; } = string.Empty;
    public DateTime FromDate { get; set; }
    public DateTime ToDate { get; set; }
    public bool IsCurrent { get; set; }
    public bool IsClosed { get; set; }
    public string? Remarks { get; set; }
}
