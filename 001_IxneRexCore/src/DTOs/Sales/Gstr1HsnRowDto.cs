namespace IxneRex.Core.DTOs.Sales;

/// <summary>One HSN summary row: the lines of one HSN code, GST rate and UQC added up.</summary>
public sealed class Gstr1HsnRowDto
{
    public int SerialNo { get; set; }
    public string HsnSacCode { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public string Uqc { get; set; } = string.Empty;
    public decimal Quantity { get; set; }
    public decimal GstRate { get; set; }
    public decimal TaxableValue { get; set; }
    public decimal CgstAmount { get; set; }
    public decimal SgstAmount { get; set; }
    public decimal IgstAmount { get; set; }
    public decimal CessAmount { get; set; }
    public decimal TotalTax { get; set; }
}
