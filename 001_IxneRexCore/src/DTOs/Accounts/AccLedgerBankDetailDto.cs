namespace IxneRex.Core.DTOs.Accounts;

/// <summary>
/// One bank account of a ledger as read back.
/// </summary>
public class AccLedgerBankDetailDto
{
    public long AccLedgerBankId { get; set; }
    public long AccLedgerId { get; set; }
    public string BankName { get; set; } = string.Empty;
    public string? BranchName { get; set; }
    public string AccountHolderName { get; set; } = string.Empty;
    public string AccountNo { get; set; } = string.Empty;
    public string? IfscCode { get; set; }
    public string? MicrCode { get; set; }
    public string? SwiftCode { get; set; }
    public string? UpiId { get; set; }
    public string? AccountType { get; set; }
    public bool IsDefault { get; set; }
    public bool IsActive { get; set; }
    public string? Remarks { get; set; }
}
