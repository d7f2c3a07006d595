namespace IxneRex.Core.DTOs.Sales;

/// <summary>Filter for GSTR-1 B2C (Others) report.</summary>
public sealed class Gstr1B2cFilterDto
{
    /// <summary>Period start date (inclusive).</summary>
    public DateOnly FromDate { get; set; }

    /// <summary>Period end date (inclusive).</summary>
    public DateOnly ToDate { get; set; }

    /// <summary>Current user's branch (set by service layer).</summary>
    public long BranchId { get; set; }

    /// <summary>Optional legacy alias for BranchId; service layer applies ResolveOwnAllBranchId.</summary>
    public long? FilterBranchId { get; set; }

    /// <summary>Optional: exclude a specific customer GSTIN (for B2B exclusion logic).</summary>
    public string? CustomerGstin { get; set; }

    /// <summary>Optional: filter by place of supply state code.</summary>
    public string? PlaceOfSupply { get; set; }

    /// <summary>Optional: filter by GST rate (e.g. 5.00, 12.00, 18.00).</summary>
    public decimal? GstRate { get; set; }

    /// <summary>Optional: filter by customer ledger ID.</summary>
    public long? CustomerLedgerId { get; set; }

    /// <summary>Optional: filter by specific invoice number.</summary>
    public string? InvoiceNo { get; set; }

    /// <summary>Classification filter: "5A", "5B", or "B2CS" (default).</summary>
    public string? B2cType { get; set; }
}
