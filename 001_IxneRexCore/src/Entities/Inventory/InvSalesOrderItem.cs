/*
 * Holds one line of a sales order: item, description, HSN/SAC code, unit, ordered, delivered and
 * returned quantities, rate, discounts, taxable value, GST split and line total.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Inventory
{
public class InvSalesOrderItem : BaseEntity
{
  public long InvSalesOrderItemId { get; set; }

  public long InvSalesOrderId { get; set; }
  public InvSalesOrder SalesOrder { get; set; } = null!;

  /// <summary>
  /// Line sequence number within the order; nothing here keeps it unique.
  /// </summary>
  public int LineNo { get; set; }

  public long InvItemId { get; set; }
  public InvItem Item { get; set; } = null!;

  /// <summary>
  /// Description is never null (defaults to an empty string).
  /// </summary>
  public string Description { get; set; } = string.Empty;

  public string? HsnSacCode { get; set; }

  public long InvUnitId { get; set; }
  public InvUnit Unit { get; set; } = null!;

  public decimal Quantity { get; set; }
  public decimal DeliveredQuantity { get; set; }

  /// <summary>
  /// ReturnQuantity is not part of PendingQuantity below.
  /// </summary>
  public decimal ReturnQuantity { get; set; }
  /// <summary>
  /// Computed on read: Quantity 10, DeliveredQuantity 8 and ReturnQuantity 2 still give 2, because
  /// returns are not subtracted.
  /// </summary>
  public decimal PendingQuantity => Quantity - DeliveredQuantity;

  public decimal Rate { get; set; }

  public decimal ItemDiscountPercent { get; set; }
  /// <summary>
  /// Percentage and amount are stored separately; nothing here derives one from the other.
  /// </summary>
  public decimal ItemDiscountAmount { get; set; }

  public decimal ProductDiscountAmount { get; set; }

  public decimal TaxableAmount { get; set; }

  public decimal GstRate { get; set; }

  public decimal CgstAmount { get; set; }

  public decimal SgstAmount { get; set; }

  public decimal IgstAmount { get; set; }

  /// <summary>
  /// LineTotal is stored and not recomputed from the fields above.
  /// </summary>
  public decimal LineTotal { get; set; }
}
}
