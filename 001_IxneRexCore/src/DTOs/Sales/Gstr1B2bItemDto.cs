/*
 * Plain data holder for one invoice line: GST rate, taxable value, the IGST, CGST, SGST and cess
 * amounts, and an optional HSN/SAC code.
 */
namespace IxneRex.Core.DTOs.Sales;

/// <summary>One taxable line of a GSTR-1 B2B invoice.</summary>
public sealed class Gstr1B2bItemDto
{
    public decimal GstRate { get; set; }
    public decimal TaxableValue { get; set; }
    public decimal IgstAmount { get; set; }
    public decimal CgstAmount { get; set; }
    public decimal SgstAmount { get; set; }
    public decimal CessAmount { get; set; }
    public string? HsnSacCode { get; set; }
}
