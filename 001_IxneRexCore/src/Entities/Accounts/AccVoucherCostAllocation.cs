using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Accounts;

/// <summary>
/// Cost-centre / budget split under a voucher detail line. One voucher line can be allocated to multiple cost centres.
/// </summary>
public class AccVoucherCostAllocation:BaseEntity
{
    public long AccVoucherCostAllocationId{get;set;}

    public long AccVoucherDetailId{get;set;}
    public AccVoucherDetail VoucherDetail{get;set;}=null!;

    /// <summary>
    /// The cost centre is required on every split, while the budget is optional.
    /// </summary>
    public long AccCostCentreId{get;set;}
    public AccCostCentre CostCentre{get;set;}=null!;

    public long? AccBudgetId{get;set;}
    public AccBudget? Budget{get;set;}

    /// <summary>
    /// This is the centre's share of the detail line. For example, a 1000 debit can split 700 and
    /// 300 across two centres.
    /// </summary>
    public decimal Amount{get;set;}
}
