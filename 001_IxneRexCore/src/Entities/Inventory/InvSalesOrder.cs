/*
 * Holds a sales order header: customer, addresses, godown, references, terms, discount and GST
 * switches, stored totals, quantity tracking, status with cancellation details, and the order
 * lines. Amount and quantity fields are stored values set by other code, except PendingQuantity,
 * which is computed on read from the two quantity totals.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Sales;

namespace IxneRex.Core.Entities.Inventory
{
public class InvSalesOrder : BaseEntity
{
  public long InvSalesOrderId { get; set; }

  public long BranchId { get; set; }

  public string OrderNo { get; set; } = string.Empty;

  public DateOnly OrderDate { get; set; }

  public long CustomerLedgerId { get; set; }
  public AccLedger CustomerLedger { get; set; } = null!;

  public string? CustomerAddress { get; set; }

  public string? ShipToAddress { get; set; }

  public long? InvGodownId { get; set; }
  public InvGodown? Godown { get; set; }

  public string? ReferenceNo { get; set; }

  public DateOnly? ReferenceDate { get; set; }

  public string? Representative { get; set; }

  public string? PaymentTerms { get; set; }

  public int? DueDays { get; set; }

  public DateOnly? ExpectedDeliveryDate { get; set; }

  public string? Narration { get; set; }

  /// <summary>
  /// Discount and GST switches all default to true, so a new order has them enabled.
  /// </summary>
  public bool EnableItemDiscount { get; set; } = true;
  public bool EnableProductDiscount { get; set; } = true;
  public bool EnableBillDiscount { get; set; } = true;
  public bool EnableGst { get; set; } = true;

  /// <summary>
  /// Totals are stored, not derived here; they stay correct only if whoever edits Items recomputes
  /// them.
  /// </summary>
  public decimal GrossAmount { get; set; }
  public decimal ItemDiscountAmount { get; set; }
  public decimal ProductDiscountAmount { get; set; }
  public decimal BillDiscountAmount { get; set; }
  public decimal TaxableAmount { get; set; }
  public decimal CgstAmount { get; set; }
  public decimal SgstAmount { get; set; }
  public decimal IgstAmount { get; set; }
  public decimal RoundOffAmount { get; set; }
  public decimal NetAmount { get; set; }

  /// <summary>
  /// Flag kept next to the CGST/SGST and IGST amounts; nothing here checks which of them are
  /// filled.
  /// </summary>
  public bool IsInterState { get; set; }

  public decimal TotalQuantity { get; set; }
  public decimal TotalDeliveredQuantity { get; set; }
  /// <summary>
  /// Computed on each read with no setter, e.g. TotalQuantity 10 and TotalDeliveredQuantity 4 give
  /// 6; it goes negative if more is delivered than ordered.
  /// </summary>
  public decimal PendingQuantity => TotalQuantity - TotalDeliveredQuantity;

  public SalesOrderStatus Status { get; set; }  
  /// <summary>
  /// Status held before cancellation; it is nullable, so it is null for orders never cancelled.
  /// </summary>
  public SalesOrderStatus? StatusBeforeCancellation { get; set; }
  public string? CancelledBy { get; set; }
  public DateTime? CancelledOn { get; set; }
  public string? CancellationReason { get; set; }                
  public string? Remarks { get; set; }

  /// <summary>
  /// Order lines, each pointing back through InvSalesOrderId; the list starts empty.
  /// </summary>
  public ICollection<InvSalesOrderItem> Items { get; set; } = new List<InvSalesOrderItem>();
}
}
