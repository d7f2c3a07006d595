/*
 * Branch-level classification of bins with a code, a name, a description and a temperature-control
 * flag; bins refer to it through an optional StorageTypeId.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Warehouse.Masters;

public class WhStorageType : BaseEntity
{
    public long Id { get; set; }
    public long BranchId { get; set; }
    public string Code { get; set; } = "";
    public string Name { get; set; } = "";
    public string? Description { get; set; }
    public bool IsTemperatureControlled { get; set; }
    public bool IsActive { get; set; } = true;
    public ICollection<WhBin> Bins { get; set; } = new List<WhBin>();
}
