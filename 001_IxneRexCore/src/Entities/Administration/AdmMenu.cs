using System.ComponentModel.DataAnnotations;
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Administration;

/// <summary>
/// A menu entry, keyed by its code. Entries form a tree through ParentMenuId; those under a
/// business module's MOD_ entry carry that module's id.
/// </summary>
public class AdmMenu : MasterEntity
{
    [Key]
    public long MenuId { get; set; }
    public string MenuCode { get; set; } = string.Empty;
    public string MenuName { get; set; } = string.Empty;
    public long? ParentMenuId { get; set; }
    public string Url { get; set; } = string.Empty;
    public string? Icon { get; set; }
    public int DisplayOrder { get; set; }
    public bool IsVisible { get; set; } = true;
    public bool IsSystem { get; set; }

    public long? BusinessModuleId { get; set; }
    public AdmBusinessModule? BusinessModule { get; set; }
}
