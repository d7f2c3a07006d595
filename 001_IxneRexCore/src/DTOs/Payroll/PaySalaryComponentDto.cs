/*
 * Carries one salary component for lists and for the save form. CalculationType starts as Fixed
 * and IsActive as true, so a blank form describes an active fixed-value component.
 */
using IxneRex.Core.Enums.Payroll;

namespace IxneRex.Core.DTOs.Payroll;

/// <summary>
/// Salary component row for lists and for the save form.
/// </summary>
public class PaySalaryComponentDto
{
    public long Id { get; set; }
    public string? Code { get; set; }
    public string Name { get; set; } = "";
    public PayComponentType ComponentType { get; set; }
    public PayComponentCalculationType CalculationType { get; set; } = PayComponentCalculationType.Fixed;
    public decimal DefaultValue { get; set; }
    /// <summary>
    /// Starts at 0 on a new DTO, and this type does not check it against DefaultValue.
    /// </summary>
    public decimal MaxValue { get; set; }
    public PayStatutoryType StatutoryType { get; set; }
    public bool IsTaxable { get; set; }
    public bool IsStatutory { get; set; }
    public bool AffectsNetPay { get; set; }
    public bool ShowOnPayslip { get; set; }
    public int DisplayOrder { get; set; }
    public bool IsActive { get; set; } = true;
    public string? Remarks { get; set; }
}
