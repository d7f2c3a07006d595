using IxneRex.Core.DTOs.CTMS;

namespace IxneRex.Core.Interfaces.CTMS;

/// <summary>
/// Core-side contract for the CTMS bill-from-DC service. Unlike most CTMS
/// services there is no core implementation: generation posts through the
/// shared voucher engine, so the api-side implementation owns the transaction.
/// Separation of duties: the biller must not be the cylinder's current custodian.
/// </summary>
public interface ICtmBillingService
{
    /// <summary>All posted OUTWARD 'D' DCs not yet covered by a sale, newest first.</summary>
    Task<List<CtmInvoiceDcDto>> GetUnbilledDcsAsync(long branchId);

    /// <summary>
    /// Generate the accounts Sales voucher for one DC and link it.
    /// acceptLedgerBalanceOnly is the operator's one-bounded-retry confirmation
    /// of an inadequate party-ledger balance (leaves the DC unbilled).
    /// </summary>
    Task<CtmSaveResultDto> GenerateInvoiceAsync(long ctmTransactionId, DateTime invoiceDate, long branchId, string user, bool acceptLedgerBalanceOnly = false);

    /// <summary>Links for a period, each with its voucher's live posted status.</summary>
    Task<List<CtmInvoiceDcLinkDto>> GetLinksAsync(long branchId);

    /// <summary>
    /// Void the link only when the voucher is already cancelled or missing
    /// (operator reversed it upstream); else refuse - the DC must NOT become
    /// invoiceable while the voucher still posts.
    /// </summary>
    Task<CtmSaveResultDto> VoidLinkAsync(long id, long branchId);

    /// <summary>
    /// Restore a void link only when its voucher is live AND no other active
    /// link covers the DC (void-then-regenerate may have produced a
    /// replacement). message is the resulting link state name.
    /// </summary>
    Task<CtmSaveResultDto> RestoreLinkAsync(long id, long branchId, string user);
}
