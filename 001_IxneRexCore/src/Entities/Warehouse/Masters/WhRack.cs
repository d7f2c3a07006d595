/*
 * A rack in an aisle with an optional maximum weight and the bins it holds; Bins starts empty,
 * never null.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Warehouse.Masters;

public class WhRack : BaseEntity
{
    public long Id { get; set; }
    public long AisleId { get; set; }
    public WhAisle Aisle { get; set; } = null!;
    public string Code { get; set; } = "";
    public string Name { get; set; } = "";
    public decimal? MaximumWeight { get; set; }
    public bool IsActive { get; set; } = true;

    public ICollection<WhBin> Bins { get; set; } = new List<WhBin>();
}
