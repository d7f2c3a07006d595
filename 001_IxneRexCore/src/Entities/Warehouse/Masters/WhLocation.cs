/*
 * A named location inside a warehouse and the parent of its zones, in the chain warehouse,
 * location, zone, aisle, rack, bin.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Warehouse.Masters;

public class WhLocation : BaseEntity
{
    public long Id { get; set; }
    public long WarehouseId { get; set; }
    public WhWarehouse Warehouse { get; set; } = null!;
    public string Code { get; set; } = "";
    public string Name { get; set; } = "";
    public string? Description { get; set; }
    public bool IsActive { get; set; } = true;

    public ICollection<WhZone> Zones { get; set; } = new List<WhZone>();
}
