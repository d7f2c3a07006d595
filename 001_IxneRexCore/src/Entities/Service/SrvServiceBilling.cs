/*
 * Holds a bill raised for a service inward, optionally tied to a job, a service customer and an
 * accounting voucher. It keeps its own contact fields, the amount breakdown and a status that
 * starts as Draft.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.Entities.Service;

public class SrvServiceBilling : BaseEntity
{
    public long SrvServiceBillingId { get; set; }
    public long BranchId { get; set; }
    public long SrvServiceInwardId { get; set; }
    public SrvServiceInward Inward { get; set; } = null!;
    public long? SrvServiceJobId { get; set; }
    public SrvServiceJob Job { get; set; } = null!;
    public long? SrvServiceCustomerId { get; set; }
    public SrvServiceCustomer ServiceCustomer { get; set; }=null!;
    public string? CustomerName { get; set; }
    public string? ContactPerson { get; set; }
    public string? ContactNo { get; set; }
    public string? EmailId { get; set; }
    public string? City { get; set; }
    public string? PinCode { get; set; }
    /// <summary>
    /// AccVoucherId is nullable, so a bill can exist with no voucher linked.
    /// </summary>
    public long? AccVoucherId { get; set; }
    public AccVoucher AccVoucher { get; set; } = null!;
    public string BillingNo { get; set; } = string.Empty;
    public DateTime BillingDate { get; set; }
    public decimal LabourAmount { get; set; }
    public decimal PartsAmount { get; set; }
    public decimal OtherCharges { get; set; }
    /// <summary>
    /// TaxableAmount, GstAmount and TotalAmount are plain stored values that this class does not
    /// derive from labour, parts and other charges, so writers must set them consistently.
    /// </summary>
    public decimal TaxableAmount { get; set; }
    public decimal GstAmount { get; set; }
    public decimal TotalAmount { get; set; }
    public string? Remarks { get; set; }
    public SrvBillingStatus Status { get; set; } = SrvBillingStatus.Draft;
}
