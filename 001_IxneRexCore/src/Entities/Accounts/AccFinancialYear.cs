using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Accounts;

/// <summary>
/// Accounting year of a branch, matched to the company year by its code; vouchers and purchases
/// belong to one.
/// </summary>
public class AccFinancialYear : BaseEntity
{
    public long AccFinancialYearId { get; set; }
    public long BranchId { get; set; }

    public string Code { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;

    public DateOnly FromDate { get; set; }
    public DateOnly ToDate { get; set; }

    public bool IsCurrent { get; set; }
    public bool IsClosed { get; set; }

    public string? Remarks { get; set; }

    public ICollection<AccVoucher> Vouchers { get; set; } = new List<AccVoucher>();
}
