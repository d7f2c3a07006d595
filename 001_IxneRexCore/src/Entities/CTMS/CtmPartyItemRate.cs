using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.CTMS;

/// <summary>
/// Sale rate of an item for one party from an effective date; the latest date on or before a day
/// applies.
/// </summary>
public class CtmPartyItemRate : MasterEntity
{
    public long CtmPartyItemRateId { get; set; }
    public long BranchId { get; set; }
    public long LedgerId { get; set; }
    public long ItemId { get; set; }
    public decimal Rate { get; set; }
    public DateTime EffectiveDate { get; set; }
    public string? Remarks { get; set; }
}
