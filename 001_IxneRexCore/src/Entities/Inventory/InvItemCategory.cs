/*
 * Describes a branch-scoped item category with code, name, description and the items assigned to
 * it.
 */
using IxneRex.Core.Entities.Common;
using System.Collections.Generic;

namespace IxneRex.Core.Entities.Inventory
{
  public class InvItemCategory : BaseEntity
  {
    public long InvItemCategoryId { get; set; }

    public long BranchId { get; set; }

    public string CategoryCode { get; set; } = string.Empty;

    public string CategoryName { get; set; } = string.Empty;

    public string? Description { get; set; }

    public bool IsActive { get; set; } = true;

    public string? Remarks { get; set; }

    /// <summary>
    /// Reverse side of InvItem.Category; the list starts empty.
    /// </summary>
    public ICollection<InvItem> Items { get; set; } = new List<InvItem>();
  }
}
