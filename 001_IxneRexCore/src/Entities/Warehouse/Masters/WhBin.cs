/*
 * A storage slot on a rack, with an optional storage type and an optional quantity cap; a null cap
 * means none is recorded.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Warehouse.Masters;

public class WhBin : BaseEntity
{
    public long Id { get; set; }
    public long RackId { get; set; }
    public WhRack Rack { get; set; } = null!;
    public long? StorageTypeId { get; set; }
    public WhStorageType? StorageType { get; set; }
    public string Code { get; set; } = "";
    public string Name { get; set; } = "";
    public decimal? MaximumQuantity { get; set; }
    public bool IsActive { get; set; } = true;
}
