/*
 * Carries a customer-owned asset for display. Each ledger, item, category and brand id sits beside
 * a name field. Purchase, warranty, AMC and installation dates are nullable.
 */
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.DTOs.Service;

public class SrvCustomerAssetDto
{
    public long SrvCustomerAssetId { get; set; }
    public long BranchId { get; set; }

    public long LedgerId { get; set; }
    public string? CustomerName { get; set; }

    /// <summary>
    /// Item, category and brand are optional, so both an id and its name may be null.
    /// </summary>
    public long? ItemId { get; set; }
    public string? ItemName { get; set; }

    public long? CategoryId { get; set; }
    public string? CategoryName { get; set; }

    public long? BrandId { get; set; }
    public string? BrandName { get; set; }

    public string? Model { get; set; }
    public string? SerialNumber { get; set; }
    public string? AssetNumber { get; set; }
    public DateTime? PurchaseDate { get; set; }
    public string? PurchaseInvoiceNo { get; set; }
    public DateTime? WarrantyFrom { get; set; }
    public DateTime? WarrantyTo { get; set; }
    public DateTime? AMCFrom { get; set; }
    public DateTime? AMCTo { get; set; }
    public DateTime? InstallationDate { get; set; }
    public string? Location { get; set; }
    public string? Remarks { get; set; }
    /// <summary>
    /// Starts as Active when not set, while every date above starts null.
    /// </summary>
    public SrvAssetStatus AssetStatus { get; set; } = SrvAssetStatus.Active;
}
