namespace IxneRex.Core.DTOs.Sales;

/// <summary>Filter for GSTR-1 B2B report.</summary>
public sealed class Gstr1B2bFilterDto
{
    /// <summary>Period start date (inclusive).</summary>
    public DateOnly FromDate { get; set; }

    /// <summary>Period end date (inclusive).</summary>
    public DateOnly ToDate { get; set; }

    /// <summary>Current user's branch (set by service layer).</summary>
    public long BranchId { get; set; }

    /// <summary>Optional: filter to a specific customer GSTIN.</summary>
    public string? CustomerGstin { get; set; }
}
