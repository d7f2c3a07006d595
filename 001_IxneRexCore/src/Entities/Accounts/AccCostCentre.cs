using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Accounts;

/// <summary>
/// Cost centre in a per-branch tree; voucher and purchase lines can be allocated to it.
/// </summary>
public class AccCostCentre : BaseEntity
{
    public long AccCostCentreId { get; set; }
    public long BranchId { get; set; }

    public string CostCentreCode { get; set; } = string.Empty;
    public string CostCentreName { get; set; } = string.Empty;

    public long? ParentCostCentreId { get; set; }
    public AccCostCentre? ParentCostCentre { get; set; }

    public bool AllowPosting { get; set; }
    public bool IsActive { get; set; } = true;
    public string? Remarks { get; set; }
}
