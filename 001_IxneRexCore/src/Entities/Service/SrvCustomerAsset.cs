/*
 * Describes one piece of equipment owned by a customer ledger. It records the item, category and
 * brand, the model and serial, purchase details, warranty and contract date ranges, installation
 * date and location, and a lifecycle status.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.Entities.Service;

public class SrvCustomerAsset : BaseEntity
{
    public long SrvCustomerAssetId { get; set; }
    public long BranchId { get; set; }
    public long LedgerId { get; set; }
    public AccLedger Ledger { get; set; } = null!;
    public long? ItemId { get; set; }
    public InvItem Item { get; set; } = null!;
    public long? CategoryId { get; set; }
    public InvItemCategory Category { get; set; } = null!;
    public long? BrandId { get; set; }
    public InvBrand Brand { get; set; } = null!;
    public string? Model { get; set; }
    public string? SerialNumber { get; set; }
    public string? AssetNumber { get; set; }
    public DateTime? PurchaseDate { get; set; }
    public string? PurchaseInvoiceNo { get; set; }
    /// <summary>
    /// Each range is a pair of nullable dates, so either end may be unknown.
    /// </summary>
    public DateTime? WarrantyFrom { get; set; }
    public DateTime? WarrantyTo { get; set; }
    public DateTime? AMCFrom { get; set; }
    public DateTime? AMCTo { get; set; }
    public DateTime? InstallationDate { get; set; }
    public string? Location { get; set; }
    public string? Remarks { get; set; }
    /// <summary>
    /// A new asset starts as Active.
    /// </summary>
    public SrvAssetStatus AssetStatus { get; set; } = SrvAssetStatus.Active;
}
