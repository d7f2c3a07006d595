using IxneRex.Core.Enums.Payroll;

namespace IxneRex.Core.DTOs.Payroll;

/// <summary>
/// One employee's line in a payroll run, with days, totals and the earning and deduction lines.
/// </summary>
public class PayPayrollDetailDto
{
    public long Id { get; set; }
    public long EmployeeId { get; set; }
    public string? EmployeeCode { get; set; }
    public string? EmployeeName { get; set; }
    public string? DepartmentName { get; set; }
    public string? DesignationName { get; set; }
    public int TotalDays { get; set; }
    public int PresentDays { get; set; }
    public int PaidLeaveDays { get; set; }
    public int UnpaidLeaveDays { get; set; }
    public int HolidayDays { get; set; }
    public int WeeklyOffDays { get; set; }
    public decimal OvertimeHours { get; set; }
    public int LossOfPayDays { get; set; }
    public decimal PayableDays { get; set; }
    public decimal GrossEarnings { get; set; }
    public decimal TotalEarnings { get; set; }
    public decimal TotalOvertime { get; set; }
    public decimal TotalDeductions { get; set; }
    public decimal TotalStatutoryDeductions { get; set; }
    public decimal TotalEmployerContributions { get; set; }
    public decimal NetPay { get; set; }
    public string? Remarks { get; set; }
    public List<PayPayrollDetailEarningDto> Earnings { get; set; } = new();
    public List<PayPayrollDetailDeductionDto> Deductions { get; set; } = new();
}

/// <summary>
/// One earning line of an employee's payroll detail.
/// </summary>
public class PayPayrollDetailEarningDto
{
    public long Id { get; set; }
    public long SalaryComponentId { get; set; }
    public string? ComponentName { get; set; }
    public decimal Amount { get; set; }
    public string? CalculationNote { get; set; }
}

/// <summary>
/// One deduction line of an employee's payroll detail; employer contributions are flagged.
/// </summary>
public class PayPayrollDetailDeductionDto
{
    public long Id { get; set; }
    public long SalaryComponentId { get; set; }
    public string? ComponentName { get; set; }
    public decimal Amount { get; set; }
    public PayStatutoryType StatutoryType { get; set; }
    public bool IsEmployerContribution { get; set; }
    public string? CalculationNote { get; set; }
}
