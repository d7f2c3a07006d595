namespace IxneRex.Core.Interfaces;

/// <summary>
/// Transactional document-number generation. Port of
/// AutoNumberHelpers.ExecuteGetSeries (the [cm_GetSeries] table-driven path the
/// stored procedure falls back to after its fixed-prefix branch).
///
/// Format: [Prefix][TxnCode]-[Suffix]-[NextNo, zero-padded to NoOfDigits]
///         (suffix = FinYearFrom/ 100 and FinYear/ 100, omitted when NumSeries==0).
/// The counter is locked (UPDLOCK) and incremented atomically; call inside a
/// transaction shared with the insert so a failed save doesn't burn a number.
/// </summary>
public interface INumberSeriesService
{
    /// <summary>
    /// Reserve and return the next number for (branch, module, txn) and advance
    /// the counter. Same connection/transaction as the document insert.
    /// </summary>
    Task<string> GenerateAsync(long branchId, string moduleCode, string transactionCode);

    /// <summary>Look up and return the next number WITHOUT advancing the counter (display &quot;next # will be&quot;).</summary>
    Task<string> PreviewAsync(long branchId, string moduleCode, string transactionCode);

    /// <summary>
    /// Generate or create: returns the next voucher number, creating the
    /// VoucherNoSeries row on first use so the module administrator does not have
    /// to seed every combination up-front. Generation targets are finite
    /// (Purchase: 5 references; Sale: 3) and the avoided SP round-trip is
    /// measurable under WAN latency. No-op when the row already exists.
    /// </summary>
    Task<string> GenerateOrCreateAsync(long branchId, string moduleCode, string transactionCode, string transactionName, int noOfDigits, string prefix = "");

    /// <summary>Reset the counter in place (sp_cm_ResetSeries).</summary>
    Task ResetAsync(long numberSeriesId);
}
