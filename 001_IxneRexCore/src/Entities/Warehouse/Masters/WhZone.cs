using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Warehouse.Masters;

/// <summary>
/// Division of a location that groups aisles. New zones start active.
/// </summary>
public class WhZone : BaseEntity
{
    public long Id { get; set; }
    public long LocationId { get; set; }
    public WhLocation Location { get; set; } = null!;
    public string Code { get; set; } = "";
    public string Name { get; set; } = "";
    public bool IsActive { get; set; } = true;

    public ICollection<WhAisle> Aisles { get; set; } = new List<WhAisle>();
}
