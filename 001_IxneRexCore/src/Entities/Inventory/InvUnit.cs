using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Inventory;

/// <summary>
/// Unit of measure of a branch; DecimalPlaces and AllowFraction govern the quantities entered in it.
/// </summary>
public class InvUnit : BaseEntity
{
    public long InvUnitId { get; set; }
    public long BranchId { get; set; }

    public string UnitCode { get; set; } = string.Empty;
    public string UnitName { get; set; } = string.Empty;
    public string Symbol { get; set; } = string.Empty;

    public int DecimalPlaces { get; set; }
    public bool AllowFraction { get; set; }

    public bool IsActive { get; set; } = true;
    public string? Remarks { get; set; }
}
