/*
 * Holds what a customer asset form submits: ids only, with no branch or display names. It has the
 * same optional purchase, warranty, AMC and installation details as the read shape.
 */
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.DTOs.Service;

public class SrvCustomerAssetEntryDto
{
    public long SrvCustomerAssetId { get; set; }   // 0 = new
    public long LedgerId { get; set; }
    public long? ItemId { get; set; }
    public long? CategoryId { get; set; }
    public long? BrandId { get; set; }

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
    /// Defaults to Active when the caller leaves the status out.
    /// </summary>
    public SrvAssetStatus AssetStatus { get; set; } = SrvAssetStatus.Active;
}
