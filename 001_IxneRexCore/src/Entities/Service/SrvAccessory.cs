/*
 * Master record of an accessory for a branch, identified by code and name and referenced by inward
 * and delivery accessory lines.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Service;

public class SrvAccessory : MasterEntity
{
    public long SrvAccessoryId { get; set; }
    public long BranchId { get; set; }
    public string? Remarks { get; set; }
    public string AccessoryCode { get; set; } = string.Empty;

    public string AccessoryName { get; set; } = string.Empty;
}
