/*
 * Holds the HSN summary totals as plain fields. Nothing in this type computes them, so the caller
 * sums TotalTax and the other totals from the rows.
 */
namespace IxneRex.Core.DTOs.Sales;

/// <summary>Totals of the HSN summary rows already fetched.</summary>
public sealed class Gstr1HsnSummaryDto
{
    public int TotalRows { get; set; }
    public decimal TotalQuantity { get; set; }
    public decimal TotalTaxableValue { get; set; }
    public decimal TotalCgst { get; set; }
    public decimal TotalSgst { get; set; }
    public decimal TotalIgst { get; set; }
    public decimal TotalCess { get; set; }
    public decimal TotalTax { get; set; }
}
