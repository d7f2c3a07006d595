namespace IxneRex.Core.DTOs.Accounts;

/// <summary>
/// A bank account to add under a ledger; bank, holder, account number and IFSC are required.
/// </summary>
public class AccLedgerBankCreateDto
{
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
