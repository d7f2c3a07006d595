using IxneRex.Core.Enums.Payroll;

namespace IxneRex.Core.DTOs.Payroll;

/// <summary>
/// List view of a salary structure, with the number of its component lines.
/// </summary>
public class PaySalaryStructureDto
{
    public long Id { get; set; }
    public string Code { get; set; } = "";
    public string Name { get; set; } = "";
    public string? Description { get; set; }
    public DateTime EffectiveFrom { get; set; }
    public DateTime? EffectiveTo { get; set; }
    public int ComponentCount { get; set; }
    public bool IsActive { get; set; }
    public string? Remarks { get; set; }
}

/// <summary>
/// Input for a salary structure, with its component lines.
/// </summary>
public class PaySalaryStructureEntryDto
{
    public long Id { get; set; }
    public string? Code { get; set; }
    public string Name { get; set; } = "";
    public string? Description { get; set; }
    public DateTime EffectiveFrom { get; set; }
    public DateTime? EffectiveTo { get; set; }
    public bool IsActive { get; set; } = true;
    public string? Remarks { get; set; }
    public List<PaySalaryStructureDetailEntryDto> Details { get; set; } = new();
}

/// <summary>
/// One component line of a salary structure.
/// </summary>
public class PaySalaryStructureDetailEntryDto
{
    public long Id { get; set; }
    public long SalaryComponentId { get; set; }
    public PayComponentCalculationType CalculationType { get; set; } = PayComponentCalculationType.Fixed;
    public decimal DefaultValue { get; set; }
    public decimal PercentageOf { get; set; }
    public string? Formula { get; set; }
    public int LineNo { get; set; }
}
