/*
 * Entity for one account group, linked upward through ParentGroupId and downward through the
 * ChildGroups and Ledgers collections, so the tree can be walked either way.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Accounts;

/// <summary>
/// Account group in the per-branch chart of accounts tree; ledgers hang under groups.
/// </summary>
public class AccGroup : BaseEntity
{
    public long AccGroupId { get; set; }
    public long BranchId { get; set; }

    public string GroupCode { get; set; } = string.Empty;
    public string GroupName { get; set; } = string.Empty;

    /// <summary>
    /// Null marks a group with no parent, one at the top of the tree; ParentGroup is the navigation
    /// for the same link.
    /// </summary>
    public long? ParentGroupId { get; set; }
    public AccGroup? ParentGroup { get; set; }

    public string? FullPath { get; set; }
    public string? Remarks { get; set; }

    public bool IsSystem { get; set; }
    /// <summary>
    /// The Allow flags and IsActive start true and IsSystem starts false, so a new group is
    /// editable and open to children and ledgers unless set otherwise.
    /// </summary>
    public bool AllowEdit { get; set; } = true;
    public bool AllowDelete { get; set; } = true;
    public bool AllowChildGroup { get; set; } = true;
    public bool AllowLedger { get; set; } = true;
    public bool IsActive { get; set; } = true;

    public ICollection<AccGroup> ChildGroups { get; set; } = new List<AccGroup>();
    public ICollection<AccLedger> Ledgers { get; set; } = new List<AccLedger>();
}
