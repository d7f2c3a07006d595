/*
 * Read model for a service bill. It is tied to a service inward and can also point to a job, a
 * service customer and an accounting voucher, with copies of the customer contact details for
 * display.
 */
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.DTOs.Service;

public class SrvServiceBillingDto
{
    public long SrvServiceBillingId { get; set; }
    public string BillingNo { get; set; } = "";
    public long BranchId { get; set; }
    public long SrvServiceInwardId { get; set; }
    public string? ServiceNumber { get; set; }
    public string? CustomerName { get; set; }
    public long? SrvServiceCustomerId { get; set; }
    public string? ContactPerson { get; set; }
    public string? ContactNo { get; set; }
    public string? EmailId { get; set; }
    public string? City { get; set; }
    public string? PinCode { get; set; }
    public long? SrvServiceJobId { get; set; }
    /// <summary>
    /// Nullable, so a bill can exist without a voucher reference.
    /// </summary>
    public long? AccVoucherId { get; set; }
    public DateTime BillingDate { get; set; }
    public decimal LabourAmount { get; set; }
    public decimal PartsAmount { get; set; }
    public decimal OtherCharges { get; set; }
    /// <summary>
    /// The labour, parts, other charges, taxable, GST and total amounts are each stored separately;
    /// nothing here works one out from the others.
    /// </summary>
    public decimal TaxableAmount { get; set; }
    public decimal GstAmount { get; set; }
    public decimal TotalAmount { get; set; }
    /// <summary>
    /// A new instance starts as Draft.
    /// </summary>
    public SrvBillingStatus Status { get; set; } = SrvBillingStatus.Draft;
    public string? Remarks { get; set; }
}
