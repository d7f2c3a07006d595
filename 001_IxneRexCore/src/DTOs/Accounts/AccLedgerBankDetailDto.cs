namespace IxneRex.Core.DTOs.Accounts;

/// <summary>
/// One bank account of a ledger as read back: the saved fields and the row's id.
/// </summary>
public class AccLedgerBankDetailDto : AccLedgerBankCreateDto
{
    public long AccLedgerBankId { get; set; }
}
