/*
 * Editable accessory line whose AccessoryId may be null and whose quantity starts at 1.
 */
namespace IxneRex.Core.DTOs.Service;

public class SrvServiceInwardAccessoryEntryDto
{
    public long SrvServiceInwardAccessoryId { get; set; }
    public long? AccessoryId { get; set; }
    public decimal Quantity { get; set; } = 1;
    public string? Condition { get; set; }
    public string? Remarks { get; set; }
}
