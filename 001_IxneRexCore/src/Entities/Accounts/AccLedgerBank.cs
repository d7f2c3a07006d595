/*
 * Holds one bank account's details for a ledger. It is joined through AccLedgerId and the
 * AccLedger navigation, which pairs with AccLedger.Banks.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Accounts;

/// <summary>
/// A bank account of a ledger; a ledger may hold several.
/// </summary>
public class AccLedgerBank : BaseEntity
{
    public long AccLedgerBankId { get; set; }

    public long AccLedgerId { get; set; }
    public AccLedger AccLedger { get; set; } = null!;

    /// <summary>
    /// These account fields start as empty strings, not null, while MICR, SWIFT and UPI may be
    /// null.
    /// </summary>
    public string BankName { get; set; } = string.Empty;
    public string BranchName { get; set; } = string.Empty;
    public string AccountHolderName { get; set; } = string.Empty;
    public string AccountNo { get; set; } = string.Empty;
    public string IfscCode { get; set; } = string.Empty;
    public string? MicrCode { get; set; }
    public string? SwiftCode { get; set; }
    public string? UpiId { get; set; }
    public string AccountType { get; set; } = string.Empty;

    /// <summary>
    /// IsDefault starts false and IsActive starts true.
    /// </summary>
    public bool IsDefault { get; set; }
    public bool IsActive { get; set; } = true;
    public string? Remarks { get; set; }
}
