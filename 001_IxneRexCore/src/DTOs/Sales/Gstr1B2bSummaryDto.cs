/*
 * Holds the B2B totals as plain fields. Nothing here adds them up, so the caller fills each one
 * from the invoices and their lines.
 */
namespace IxneRex.Core.DTOs.Sales;

/// <summary>Totals of the GSTR-1 B2B invoices already fetched.</summary>
public sealed class Gstr1B2bSummaryDto
{
    public int TotalInvoices { get; set; }
    public int TotalLineItems { get; set; }
    public decimal TotalTaxableValue { get; set; }
    public decimal TotalIgst { get; set; }
    public decimal TotalCgst { get; set; }
    public decimal TotalSgst { get; set; }
    public decimal TotalCess { get; set; }
    public decimal TotalInvoiceValue { get; set; }
}
