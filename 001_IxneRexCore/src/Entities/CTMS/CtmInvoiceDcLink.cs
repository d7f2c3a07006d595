using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.CTMS;

/// <summary>
/// Links a sales DC to the invoice raised for it. A void link leaves the DC unbilled again.
/// </summary>
public class CtmInvoiceDcLink : BaseEntity
{
    public long CtmInvoiceDcLinkId { get; set; }
    public long BranchId { get; set; }
    public long CtmTransactionId { get; set; }
    public CtmTransaction? Transaction { get; set; }
    public string InvoiceNo { get; set; } = string.Empty;
    public DateTime InvoiceDate { get; set; }
    public long LedgerId { get; set; }
    public bool IsVoid { get; set; }
    public string? Remarks { get; set; }
}
