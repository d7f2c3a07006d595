/*
 * Stores each employee's result in one payroll run as three linked entity types. A
 * PayPayrollDetail row sits under a PayPayroll header and holds that employee's attendance counts
 * and money totals. Below it, PayPayrollDetailEarning and PayPayrollDetailDeduction lines each
 * point to a PaySalaryComponent. Every level is joined by a foreign-key id paired with a
 * navigation property. The totals are stored values that nothing in these types recomputes, so
 * code that adds, removes or changes lines has to refresh the detail totals as well.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.HR;
using IxneRex.Core.Enums.Payroll;

namespace IxneRex.Core.Entities.Payroll;

/// <summary>
/// Per-employee payroll lines for one <see cref="PayPayroll"/> header.
/// A given employee appears at most once per (PayPayrollId, EmployeeId).
/// </summary>
public class PayPayrollDetail : BaseEntity
{
    public long PayPayrollDetailId { get; set; }
    public long PayPayrollId { get; set; }
    public PayPayroll Payroll { get; set; } = null!;

    public long EmployeeId { get; set; }
    public HrEmployee Employee { get; set; } = null!;

    /// <summary>
    /// A bare nullable key with no navigation property, so a detail row can be saved without any
    /// link to an employee payroll setup.
    /// </summary>
    public long? EmployeePayrollSetupId { get; set; }

    // ── Attendance derived ─────────────────────────────────────────
    public int TotalDays { get; set; }
    public int PresentDays { get; set; }
    public int PaidLeaveDays { get; set; }
    public int UnpaidLeaveDays { get; set; }
    public int HolidayDays { get; set; }
    public int WeeklyOffDays { get; set; }
    public decimal OvertimeHours { get; set; }
    public int LossOfPayDays { get; set; }
    /// <summary>
    /// This is decimal while the day counts above it are int, so it can hold fractional days. It is
    /// stored as set and is not derived from those counts here.
    /// </summary>
    public decimal PayableDays { get; set; }

    // ── Totals ─────────────────────────────────────────────────────
    public decimal GrossEarnings { get; set; }
    public decimal TotalEarnings { get; set; }
    /// <summary>
    /// A money total kept apart from OvertimeHours. Nothing in this type converts hours into an
    /// amount.
    /// </summary>
    public decimal TotalOvertime { get; set; }
    public decimal TotalDeductions { get; set; }
    public decimal TotalStatutoryDeductions { get; set; }
    /// <summary>
    /// Kept separate from TotalDeductions. Deduction lines flagged IsEmployerContribution are the
    /// ones this total covers.
    /// </summary>
    public decimal TotalEmployerContributions { get; set; }
    public decimal NetPay { get; set; }
    public string? Remarks { get; set; }

    /// <summary>
    /// Both collections start as empty lists, so lines can be added to a new detail without a null
    /// check.
    /// </summary>
    public ICollection<PayPayrollDetailEarning> Earnings { get; set; } = new List<PayPayrollDetailEarning>();
    public ICollection<PayPayrollDetailDeduction> Deductions { get; set; } = new List<PayPayrollDetailDeduction>();
}

/// <summary>
/// One computed earning line (Basic, HRA, OT, allowances, etc.).
/// </summary>
public class PayPayrollDetailEarning : BaseEntity
{
    public long PayPayrollDetailEarningId { get; set; }
    public long PayPayrollDetailId { get; set; }
    public PayPayrollDetail PayrollDetail { get; set; } = null!;

    public long SalaryComponentId { get; set; }
    public PaySalaryComponent SalaryComponent { get; set; } = null!;

    public decimal Amount { get; set; }
    public string? CalculationNote { get; set; }
}

/// <summary>
/// One computed deduction line (loan, PF, ESI, TDS, etc.).
/// </summary>
public class PayPayrollDetailDeduction : BaseEntity
{
    public long PayPayrollDetailDeductionId { get; set; }
    public long PayPayrollDetailId { get; set; }
    public PayPayrollDetail PayrollDetail { get; set; } = null!;

    public long SalaryComponentId { get; set; }
    public PaySalaryComponent SalaryComponent { get; set; } = null!;

    public decimal Amount { get; set; }
    /// <summary>
    /// Repeated on each line, apart from the component's own StatutoryType, so a stored line keeps
    /// the type it was computed with.
    /// </summary>
    public PayStatutoryType StatutoryType { get; set; }
    public bool IsEmployerContribution { get; set; }
    public string? CalculationNote { get; set; }
}
