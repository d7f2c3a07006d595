namespace IxneRex.Core.DTOs.Service;

/// <summary>
/// Input for a service customer; name and contact number are required by the save.
/// </summary>
public class SrvServiceCustomerEntryDto
{
    public long SrvServiceCustomerId { get; set; }   // 0 = new
    public string CustomerName { get; set; } = "";
    public string? ContactPerson { get; set; }
    public string? ContactNo { get; set; }
    public string? EmailId { get; set; }
    public string? City { get; set; }
    public string? PinCode { get; set; }
}
