using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Payroll;

namespace IxneRex.Core.Entities.Payroll;

/// <summary>
/// Company-level payroll parameters. Singleton per branch — drives
/// calculation rules for working days, OT multiplier, rounding, and
/// default ledger mappings for accounting posts.
/// </summary>
public class PayPayrollConfig : BaseEntity
{
    /// <summary>
    /// One row per branch.
    /// </summary>
    public long PayPayrollConfigId { get; set; }
    public long BranchId { get; set; }

    public PayFrequency PayFrequency { get; set; } = PayFrequency.Monthly;
    /// <summary>
    /// Typical divisor for daily pay. For example, 30000 / 30 gives 1000 per day.
    /// </summary>
    public int WorkingDaysPerMonth { get; set; } = 30;
    public int WorkingDaysPerWeek { get; set; } = 6;
    /// <summary>
    /// Applied to the hourly rate for overtime.
    /// </summary>
    public decimal OvertimeRateMultiplier { get; set; } = 2.0m;
    public bool ConsiderWeeklyOffAsPaid { get; set; } = true;
    public bool ConsiderHolidayAsPaid { get; set; } = true;
    public bool CalculateLossOfPay { get; set; } = true;
    public PayRoundingType RoundingType { get; set; } = PayRoundingType.Nearest;
    /// <summary>
    /// Works with RoundingType. With 0 digits and Nearest, 1234.56 becomes 1235.
    /// </summary>
    public int RoundingDigits { get; set; } = 0;

    /// <summary>
    /// When off, statutory lines are not generated automatically.
    /// </summary>
    public bool AutoCalculateStatutory { get; set; } = true;

    // Default posting ledgers
    public long? SalaryExpenseLedgerId { get; set; }
    public long? SalaryPayableLedgerId { get; set; }
    public long? PFLedgerId { get; set; }
    public long? ESILedgerId { get; set; }
    public long? TDSPayableLedgerId { get; set; }

    public bool IsActive { get; set; } = true;
    public string? Remarks { get; set; }
}
