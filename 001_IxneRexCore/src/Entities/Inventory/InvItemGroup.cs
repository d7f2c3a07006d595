/*
 * Describes a hierarchy of item groups per branch. Each group can point to a parent and holds its
 * children and items, along with permission flags, a system marker and optional default ledgers.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using System.Collections.Generic;

namespace IxneRex.Core.Entities.Inventory
{
  public class InvItemGroup : BaseEntity
  {
    public long InvItemGroupId { get; set; }

    public long BranchId { get; set; }

    public string GroupCode { get; set; } = string.Empty;


    public string GroupName { get; set; } = string.Empty;
    /// <summary>
    /// Self-reference to the parent group; a null value makes this group a top-level group.
    /// </summary>
    public long? ParentGroupId { get; set; }

    public InvItemGroup? ParentGroup { get; set; }

    /// <summary>
    /// The path is stored as text and not built here, so it can drift from the ParentGroup chain
    /// unless the code that edits groups updates it.
    /// </summary>
    public string? FullPath { get; set; }

    /// <summary>
    /// Permission flags all start true; they are stored values, and enforcing them is left to
    /// callers.
    /// </summary>
    public bool AllowChildGroup { get; set; } = true;

    public bool AllowItem { get; set; } = true;

    public bool AllowEdit { get; set; } = true;

    public bool AllowDelete { get; set; } = true;

    /// <summary>
    /// IsSystem has no initializer, so user-created groups are false by default.
    /// </summary>
    public bool IsSystem { get; set; }

    public bool IsActive { get; set; } = true;

    public string? Remarks { get; set; }

    public long? PurchaseLedgerId { get; set; }

    public AccLedger? PurchaseLedger { get; set; }

    public long? SalesLedgerId { get; set; }

    public AccLedger? SalesLedger { get; set; }

    /// <summary>
    /// Children of this group, the reverse side of ParentGroup.
    /// </summary>
    public ICollection<InvItemGroup> ChildGroups { get; set; } = new List<InvItemGroup>();

    public ICollection<InvItem> Items { get; set; } = new List<InvItem>();
  }
}
