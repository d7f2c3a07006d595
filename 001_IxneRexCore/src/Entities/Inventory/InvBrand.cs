/*
 * Brand master row scoped to a branch, with a required code and name, optional maker, origin and
 * website text, an active flag that starts true, and its linked items.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Inventory;

public class InvBrand : BaseEntity
{
    public long InvBrandId { get; set; }
    public long BranchId { get; set; }

    public string BrandCode { get; set; } = string.Empty;
    public string BrandName { get; set; } = string.Empty;
    public string? ManufacturerName { get; set; }
    public string? CountryOfOrigin { get; set; }
    public string? Website { get; set; }
    public bool IsActive { get; set; } = true;

    public string? Remarks { get; set; }

    public ICollection<InvItem> Items { get; set; } = new List<InvItem>();
}
