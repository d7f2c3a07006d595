using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.CTMS;

/// <summary>
/// Opening cylinder quantity of an item, for tracking by quantity.
/// </summary>
public class CtmQuantityOpening : BaseEntity
{
    public long CtmQuantityOpeningId { get; set; }
    public long BranchId { get; set; }
    public long ItemId { get; set; }
    public decimal OpeningQty { get; set; }
}
