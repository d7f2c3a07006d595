using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.HR;
using IxneRex.Core.Enums.Payroll;

namespace IxneRex.Core.Entities.Payroll;

/// <summary>
/// Header for a payroll run of one calendar month. One row per
/// (BranchId, PayrollMonth, PayrollYear) — re-running processing replaces
/// all child PayPayrollDetail rows for that header (do not write globally
/// idempotent loops, always scope removals to the single header row).
/// </summary>
public class PayPayroll : BaseEntity
{
    /// <summary>
    /// Month header. The branch, month and year are unique, so a rerun reuses this row.
    /// </summary>
    public long PayPayrollId { get; set; }
    public long BranchId { get; set; }
    /// <summary>
    /// Calendar month 1-12.
    /// </summary>
    public int PayrollMonth { get; set; }
    public int PayrollYear { get; set; }
    public string RefNo { get; set; } = "";
    /// <summary>
    /// Starts as Draft; the calculated, finalized and posted stamps record later stages.
    /// </summary>
    public PayPayrollStatus Status { get; set; } = PayPayrollStatus.Draft;

    /// <summary>
    /// Rolled up from Details; refresh it after any rerun.
    /// </summary>
    public int TotalEmployees { get; set; }
    public decimal TotalGrossEarnings { get; set; }
    public decimal TotalDeductions { get; set; }
    public decimal TotalNetPay { get; set; }

    public DateTime? CalculatedOn { get; set; }
    public string? CalculatedBy { get; set; }
    public DateTime? FinalizedOn { get; set; }
    public string? FinalizedBy { get; set; }
    public DateTime? PostedOn { get; set; }
    public string? PostedBy { get; set; }
    public string? Remarks { get; set; }

    public ICollection<PayPayrollDetail> Details { get; set; } = new List<PayPayrollDetail>();
}
