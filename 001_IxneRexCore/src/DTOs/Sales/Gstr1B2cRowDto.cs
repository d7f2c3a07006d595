/*
 * Carries one GSTR-1 B2C line with its tax split into CGST, SGST, IGST and cess amounts, plus the
 * invoice total and a classification text.
 */
namespace IxneRex.Core.DTOs.Sales;

/// <summary>One sale line of the GSTR-1 B2C report.</summary>
public sealed class Gstr1B2cRowDto
{
    public int SerialNo { get; set; }
    /// <summary>
    /// Several rows can share one SalesTransactionId, because each row is a sale line rather than a
    /// whole invoice.
    /// </summary>
    public long SalesTransactionId { get; set; }
    public DateOnly InvoiceDate { get; set; }
    public string InvoiceNumber { get; set; } = string.Empty;
    public string CustomerName { get; set; } = string.Empty;
    public string? CustomerGstin { get; set; }
    public string PlaceOfSupply { get; set; } = string.Empty;
    public string StateCode { get; set; } = string.Empty;
    public decimal TaxableValue { get; set; }
    public decimal GstRate { get; set; }
    public decimal CgstAmount { get; set; }
    public decimal SgstAmount { get; set; }
    public decimal IgstAmount { get; set; }
    public decimal CessAmount { get; set; }
    public decimal InvoiceTotal { get; set; }
    public string B2cClassification { get; set; } = string.Empty;
}
