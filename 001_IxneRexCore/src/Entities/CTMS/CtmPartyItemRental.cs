using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.CTMS;

/// <summary>
/// Daily rental rate of an item's cylinders for one party from an effective date.
/// </summary>
public class CtmPartyItemRental : MasterEntity
{
    public long CtmPartyItemRentalId { get; set; }
    public long BranchId { get; set; }
    public long LedgerId { get; set; }
    public long ItemId { get; set; }
    public decimal DailyRate { get; set; }
    public DateTime EffectiveDate { get; set; }
    public string? Remarks { get; set; }
}
