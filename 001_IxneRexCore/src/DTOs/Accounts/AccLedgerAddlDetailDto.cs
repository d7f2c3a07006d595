namespace IxneRex.Core.DTOs.Accounts;

/// <summary>
/// A ledger's live additional details as read back: the saved fields and the row's id.
/// </summary>
public class AccLedgerAddlDetailDto : AccLedgerAddlCreateDto
{
    public long AccLedgerAddlId { get; set; }
}
