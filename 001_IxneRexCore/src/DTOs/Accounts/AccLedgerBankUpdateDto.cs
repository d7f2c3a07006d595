namespace IxneRex.Core.DTOs.Accounts;

/// <summary>
/// Update of one bank account; the row id must belong to AccLedgerId.
/// </summary>
public class AccLedgerBankUpdateDto : AccLedgerBankCreateDto
{
    public long AccLedgerBankId { get; set; }
}
