/*
 * Maps an item to a part number, optionally tied to a ledger, tagged with a party type and a
 * default marker.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Inventory;

namespace IxneRex.Core.Entities.Inventory
{
  public class InvPartNo : BaseEntity
  {
    public long InvPartNoId { get; set; }

    public long InvItemId { get; set; }

    public InvItem Item { get; set; } = null!;

    /// <summary>
    /// Ledger is optional, so a part number can exist without a linked ledger.
    /// </summary>
    public long? AccLedgerId { get; set; }

    public AccLedger? Ledger { get; set; }

    public string PartNo { get; set; } = string.Empty;

    public string? PartDescription { get; set; }

    public PartyPartNumberType PartyType { get; set; }

    /// <summary>
    /// IsDefault is a plain flag; nothing here limits an item to one default part number.
    /// </summary>
    public bool IsDefault { get; set; }

    public bool IsActive { get; set; } = true;

    public string? Remarks { get; set; }
  }
}
