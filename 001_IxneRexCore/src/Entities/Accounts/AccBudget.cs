using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Accounts;

/// <summary>
/// Budget amount of a branch for a financial year and cost centre, optionally for one ledger.
/// </summary>
public class AccBudget : BaseEntity
{
    public long AccBudgetId { get; set; }
    public long BranchId { get; set; }

    public string BudgetCode { get; set; } = string.Empty;
    public string BudgetName { get; set; } = string.Empty;

    public long FinancialYearId { get; set; }
    public long AccCostCentreId { get; set; }
    public long? AccLedgerId { get; set; }

    public decimal BudgetAmount { get; set; }

    public bool IsActive { get; set; } = true;
    public string? Remarks { get; set; }
}
