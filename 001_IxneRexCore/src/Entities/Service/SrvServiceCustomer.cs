/*
 * Stores a service customer for a branch with a required name and optional contact, email, city
 * and pin code; contracts, inwards and bills can point to it.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.Entities.Service;

public class SrvServiceCustomer : BaseEntity
{
    public long SrvServiceCustomerId { get; set; }
    public long BranchId { get; set; }
    public string CustomerName { get; set; } = string.Empty;
    public string? ContactPerson { get; set; }
    public string? ContactNo { get; set; }
    public string? EmailId { get; set; }
    public string? City { get; set; }
    public string? PinCode { get; set; }
}
