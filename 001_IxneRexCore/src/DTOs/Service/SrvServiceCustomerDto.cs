/*
 * Plain data holder for a service customer as listed; it mirrors the entry input's fields and adds
 * BranchId, which the entry input lacks.
 */
namespace IxneRex.Core.DTOs.Service;

/// <summary>
/// Service customer as listed and read back.
/// </summary>
public class SrvServiceCustomerDto
{
    public long SrvServiceCustomerId { get; set; }
    public long BranchId { get; set; }
    public string CustomerName { get; set; } = "";
    public string? ContactPerson { get; set; }
    public string? ContactNo { get; set; }
    public string? EmailId { get; set; }
    public string? City { get; set; }
    public string? PinCode { get; set; }
}
