namespace IxneRex.Core.DTOs.Accounts;

/// <summary>
/// Update of a ledger's additional details; the row id must belong to AccLedgerId.
/// </summary>
public class AccLedgerAddlUpdateDto : AccLedgerAddlCreateDto
{
    public long AccLedgerAddlId { get; set; }
}
