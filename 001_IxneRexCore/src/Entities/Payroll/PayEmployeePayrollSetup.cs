using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.HR;
using IxneRex.Core.Enums.Payroll;

namespace IxneRex.Core.Entities.Payroll;

/// <summary>
/// Per-employee payroll configuration. Binds an HrEmployee to a specific
/// PaySalaryStructure + lets the team override percent values per employee.
/// GrossSalary stays here as denormalized display value (same as before).
/// </summary>
public class PayEmployeePayrollSetup : BaseEntity
{
    /// <summary>
    /// Links an employee to a structure and holds that employee's own values.
    /// </summary>
    public long PayEmployeePayrollSetupId { get; set; }
    public long BranchId { get; set; }

    public long EmployeeId { get; set; }
    public HrEmployee Employee { get; set; } = null!;

    /// <summary>The salary structure this employee follows.</summary>
    public long? SalaryStructureId { get; set; }
    public PaySalaryStructure? SalaryStructure { get; set; }

    /// <summary>Denormalized display value — sum of fixed components, refreshed on save.</summary>
    public decimal GrossSalary { get; set; }

    public DateTime EffectiveFrom { get; set; }
    /// <summary>
    /// Null means open-ended; ranges for one employee should not overlap.
    /// </summary>
    public DateTime? EffectiveTo { get; set; }
    public string? Remarks { get; set; }
    public PayEmployeePayrollStatus PayrollStatus { get; set; } = PayEmployeePayrollStatus.Active;

    public ICollection<PayEmployeePayrollSetupDetail> Details { get; set; } = new List<PayEmployeePayrollSetupDetail>();
}

/// <summary>
/// Individual component line we can override per employee.
/// By default we copy DefaultValue from PaySalaryStructureDetail, but
/// this row is the source of truth once the employee setup is saved.
/// </summary>
public class PayEmployeePayrollSetupDetail : BaseEntity
{
    /// <summary>
    /// Seeded from the structure but edited independently, so structure changes do not flow here
    /// after save.
    /// </summary>
    public long PayEmployeePayrollSetupDetailId { get; set; }
    public long PayEmployeePayrollSetupId { get; set; }
    public PayEmployeePayrollSetup EmployeePayrollSetup { get; set; } = null!;

    public long SalaryComponentId { get; set; }
    public PaySalaryComponent SalaryComponent { get; set; } = null!;

    public PayComponentCalculationType CalculationType { get; set; } = PayComponentCalculationType.Fixed;
    public decimal Value { get; set; }
    /// <summary>
    /// Used only for percentage types, where the base is ignored for fixed types.
    /// </summary>
    public decimal PercentageOf { get; set; }
    public int LineNo { get; set; }
}
