/*
 * Defines one salary component for a branch, marked as Earning or Deduction by ComponentType. Its
 * DefaultValue is read according to CalculationType. Structure details and employee setup details
 * each carry their own calculation type and value, so these figures are a starting point rather
 * than the values applied.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Payroll;

namespace IxneRex.Core.Entities.Payroll;

/// <summary>
/// Salary component line-item (Earning or Deduction) that can be composed
/// into structures and assigned per employee.
/// </summary>
public class PaySalaryComponent : MasterEntity
{
    public long PaySalaryComponentId { get; set; }
    public long BranchId { get; set; }

    public string ComponentCode { get; set; } = "";
    public string ComponentName { get; set; } = "";

    public PayComponentType ComponentType { get; set; }
    public PayComponentCalculationType CalculationType { get; set; } = PayComponentCalculationType.Fixed;

    public decimal DefaultValue { get; set; }
    public decimal MaxValue { get; set; }

    public PayStatutoryType StatutoryType { get; set; }

    public bool IsStatutory { get; set; }
    /// <summary>
    /// These three flags start true, so a new component has them switched on until they are
    /// cleared.
    /// </summary>
    public bool IsTaxable { get; set; } = true;
    public bool AffectsNetPay { get; set; } = true;
    public bool ShowOnPayslip { get; set; } = true;

    public int DisplayOrder { get; set; }
    public long? LedgerId { get; set; }
    public string? Remarks { get; set; }
}
