namespace IxneRex.Core.DTOs.Sales;

/// <summary>Filter for GSTR-1 HSN Summary report.</summary>
public sealed class Gstr1HsnFilterDto
{
    /// <summary>Period start date (inclusive).</summary>
    public DateOnly FromDate { get; set; }

    /// <summary>Period end date (inclusive).</summary>
    public DateOnly ToDate { get; set; }

    /// <summary>Current user's branch (set by service layer).</summary>
    public long BranchId { get; set; }

    /// <summary>Optional legacy alias for BranchId; service layer applies ResolveOwnAllBranchId.</summary>
    public long? FilterBranchId { get; set; }

    /// <summary>Optional: filter by specific HSN/SAC code.</summary>
    public string? HsnSacCode { get; set; }

    /// <summary>Optional: filter by GST rate (e.g. 5.00, 12.00, 18.00).</summary>
    public decimal? GstRate { get; set; }

    /// <summary>Optional: restrict DTO output to rows for a specific item master ID.</summary>
    public long? ItemId { get; set; }

    /// <summary>Optional: filter by quantity unit code (e.g. "NOS", "KG").</summary>
    public string? Uqc { get; set; }
}
