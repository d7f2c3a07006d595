using IxneRex.Core.Enums.Payroll;

namespace IxneRex.Core.DTOs.Payroll;

/// <summary>
/// A monthly payroll run with its totals and the dates of its steps.
/// </summary>
public class PayPayrollDto
{
    public long Id { get; set; }
    public string RefNo { get; set; } = "";
    public int PayrollMonth { get; set; }
    public int PayrollYear { get; set; }
    public PayPayrollStatus Status { get; set; }
    public int TotalEmployees { get; set; }
    public decimal TotalGrossEarnings { get; set; }
    public decimal TotalDeductions { get; set; }
    public decimal TotalNetPay { get; set; }
    public DateTime? CalculatedOn { get; set; }
    public DateTime? FinalizedOn { get; set; }
    public DateTime? PostedOn { get; set; }
    public string? Remarks { get; set; }
}
