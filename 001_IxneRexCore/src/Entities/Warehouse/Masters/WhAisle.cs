/*
 * An aisle inside a warehouse zone, with a code, a name and an active flag, holding the racks
 * placed along it.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Warehouse.Masters;

public class WhAisle : BaseEntity
{
    public long Id { get; set; }
    public long ZoneId { get; set; }
    public WhZone Zone { get; set; } = null!;
    public string Code { get; set; } = "";
    public string Name { get; set; } = "";
    public bool IsActive { get; set; } = true;
    public ICollection<WhRack> Racks { get; set; } = new List<WhRack>();
}
