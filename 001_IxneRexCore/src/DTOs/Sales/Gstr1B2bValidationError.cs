namespace IxneRex.Core.DTOs.Sales;

/// <summary>One problem found in a B2B invoice before export; Field names what is wrong.</summary>
public sealed class Gstr1B2bValidationError
{
    public string InvoiceNumber { get; set; } = string.Empty;
    public long SalesTransactionId { get; set; }
    public string Field { get; set; } = string.Empty;
    public string Message { get; set; } = string.Empty;
}
