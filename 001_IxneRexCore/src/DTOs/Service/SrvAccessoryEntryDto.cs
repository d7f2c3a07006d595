/*
 * Entry shape of an accessory master row, without BranchId. IsActive starts true when the caller
 * does not send it.
 */
namespace IxneRex.Core.DTOs.Service;

public class SrvAccessoryEntryDto
{
    public long SrvAccessoryId { get; set; }
    public string AccessoryCode { get; set; } = "";
    public string AccessoryName { get; set; } = "";
    public bool IsActive { get; set; } = true;
    public string? Remarks { get; set; }
}
