namespace IxneRex.Core.DTOs.Sales;

/// <summary>One invoice of the GSTR-1 B2B section with its taxable lines.</summary>
public sealed class Gstr1B2bInvoiceDto
{
    public long SalesTransactionId { get; set; }
    public string RecipientGstin { get; set; } = string.Empty;
    public string RecipientName { get; set; } = string.Empty;
    public string InvoiceNumber { get; set; } = string.Empty;
    public DateOnly InvoiceDate { get; set; }
    public decimal InvoiceValue { get; set; }

    /// <summary>"code-name" of the recipient's state, or "00-Unknown".</summary>
    public string PlaceOfSupply { get; set; } = string.Empty;

    /// <summary>"Y" or "N".</summary>
    public string ReverseCharge { get; set; } = string.Empty;
    public string InvoiceType { get; set; } = string.Empty;
    public string? ECommerceGstin { get; set; }
    public List<Gstr1B2bItemDto> Items { get; set; } = new();
}
