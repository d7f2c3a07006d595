namespace IxneRex.Core.DTOs.Sales;

/// <summary>Totals of the GSTR-1 B2C rows already fetched; invoices are counted once each.</summary>
public sealed class Gstr1B2cSummaryDto
{
    public int TotalInvoices { get; set; }
    public int TotalLineItems { get; set; }
    public decimal TotalTaxableValue { get; set; }
    public decimal TotalCgst { get; set; }
    public decimal TotalSgst { get; set; }
    public decimal TotalIgst { get; set; }
    public decimal TotalCess { get; set; }
    public decimal GrandTotal { get; set; }
}
