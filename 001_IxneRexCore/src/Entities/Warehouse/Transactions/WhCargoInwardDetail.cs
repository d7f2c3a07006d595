/*
 * One numbered line of a cargo inward. It records the item and unit, quantity, optional weights,
 * package count and type, batch and expiry, cargo condition, and the bin it goes into, if any.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Entities.Warehouse.Masters;

namespace IxneRex.Core.Entities.Warehouse.Transactions;

public class WhCargoInwardDetail : BaseEntity
{
    public long Id { get; set; }
    public long CargoInwardId { get; set; }
    public WhCargoInward CargoInward { get; set; } = null!;
    public int LineNo { get; set; }
    public long InvItemId { get; set; }
    public InvItem Item { get; set; } = null!;
    public long UnitId { get; set; }
    public InvUnit Unit { get; set; } = null!;
    public decimal Quantity { get; set; }
    public decimal? GrossWeight { get; set; }
    public decimal? NetWeight { get; set; }
    public int? PackageCount { get; set; }
    public string? PackageType { get; set; }
    public string? BatchNo { get; set; }
    public DateTime? ExpiryDate { get; set; }
    /// <summary>
    /// Free text that defaults to "Good" when not set.
    /// </summary>
    public string CargoCondition { get; set; } = "Good";
    /// <summary>
    /// A null BinId means no bin is recorded for the line.
    /// </summary>
    public long? BinId { get; set; }
    public WhBin? Bin { get; set; }
    public string? Remarks { get; set; }
}
