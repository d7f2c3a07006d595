/*
 * Carries a branch's payroll settings as plain settable properties, with no defaults beyond those
 * of their types.
 */
using IxneRex.Core.Enums.Payroll;

namespace IxneRex.Core.DTOs.Payroll;

/// <summary>
/// A branch's payroll settings.
/// </summary>
public class PayPayrollConfigDto
{
    public long Id { get; set; }
    public PayFrequency PayFrequency { get; set; }
    public int WorkingDaysPerMonth { get; set; }
    public int WorkingDaysPerWeek { get; set; }
    /// <summary>
    /// Starts at 0 on a new DTO, like the working-day counts, until a caller fills it in.
    /// </summary>
    public decimal OvertimeRateMultiplier { get; set; }
    public bool ConsiderWeeklyOffAsPaid { get; set; }
    public bool ConsiderHolidayAsPaid { get; set; }
    public bool CalculateLossOfPay { get; set; }
    public PayRoundingType RoundingType { get; set; }
    public int RoundingDigits { get; set; }
    public bool AutoCalculateStatutory { get; set; }
    public string? Remarks { get; set; }
}
