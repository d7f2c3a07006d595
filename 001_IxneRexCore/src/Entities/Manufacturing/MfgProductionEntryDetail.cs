using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;

namespace IxneRex.Core.Entities.Manufacturing;

/// <summary>
/// Component consumed in a production entry. ConsumedQuantity = actual
/// usage at Confirm time; may deviate from RequiredQuantity if scrap was
/// tracked or the supervisor adjusted manually. Confirm-time stock
/// ledger writes use ConsumedQuantity as the source of truth.
/// </summary>
public class MfgProductionEntryDetail : BaseEntity
{
    /// <summary>
    /// Component line; confirm posts a negative stock movement of ConsumedQuantity.
    /// </summary>
    public long MfgProductionEntryDetailId { get; set; }
    public long MfgProductionEntryId { get; set; }
    public MfgProductionEntry Entry { get; set; } = null!;

    public long ComponentItemId { get; set; }
    public InvItem ComponentItem { get; set; } = null!;

    /// <summary>Snapshot from source plan (BOM X Qty) or supervisor-typed for standalone.</summary>
    public decimal RequiredQuantity { get; set; }

    /// <summary>Actual consumption. Defaults to RequiredQuantity on entry creation; editable until Confirm.</summary>
    public decimal ConsumedQuantity { get; set; }

    public long InvUnitId { get; set; }
    public InvUnit Unit { get; set; } = null!;

    /// <summary>Opt-in lot/batch tracking for pharma / cement verticals. Null if not used.</summary>
    public string? BatchNo { get; set; }
    public string? SerialNumbers { get; set; }

    public int Sequence { get; set; }
}
