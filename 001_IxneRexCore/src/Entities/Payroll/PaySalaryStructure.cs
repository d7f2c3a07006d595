/*
 * Groups salary components into a named structure for a branch, dated by EffectiveFrom and an
 * optional EffectiveTo. Each PaySalaryStructureDetail links one component and sets its calculation
 * type, default value, percentage base and optional formula, ordered by LineNo. Employee payroll
 * setups point at a structure and copy these values into their own detail rows.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Payroll;

namespace IxneRex.Core.Entities.Payroll;

/// <summary>
/// Salary structure defines how components are composed for an employee or grade.
/// </summary>
public class PaySalaryStructure : MasterEntity
{
    public long PaySalaryStructureId { get; set; }
    public long BranchId { get; set; }

    public string StructureCode { get; set; } = "";
    public string StructureName { get; set; } = "";
    public string? Description { get; set; }

    public DateTime EffectiveFrom { get; set; }
    public DateTime? EffectiveTo { get; set; }
    public string? Remarks { get; set; }

    public ICollection<PaySalaryStructureDetail> Details { get; set; } = new List<PaySalaryStructureDetail>();
}

/// <summary>
/// PercentageOf and Formula are stored as given. Nothing in this type checks them against
/// CalculationType.
/// </summary>
public class PaySalaryStructureDetail : BaseEntity
{
    public long PaySalaryStructureDetailId { get; set; }
    public long PaySalaryStructureId { get; set; }
    public PaySalaryStructure SalaryStructure { get; set; } = null!;

    public long SalaryComponentId { get; set; }
    public PaySalaryComponent SalaryComponent { get; set; } = null!;

    public PayComponentCalculationType CalculationType { get; set; } = PayComponentCalculationType.Fixed;
    public decimal DefaultValue { get; set; }
    public decimal PercentageOf { get; set; }
    public string? Formula { get; set; }
    public int LineNo { get; set; }
}
