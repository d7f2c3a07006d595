/*
 * Read shape of an accessory master row. IsActive has no initializer, so it is false unless set.
 */
namespace IxneRex.Core.DTOs.Service;

public class SrvAccessoryDto
{
    public long SrvAccessoryId { get; set; }
    public long BranchId { get; set; }
    public string AccessoryCode { get; set; } = "";
    public string AccessoryName { get; set; } = "";
    public bool IsActive { get; set; }
    public string? Remarks { get; set; }
}
