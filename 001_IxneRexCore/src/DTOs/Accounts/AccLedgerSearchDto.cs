namespace IxneRex.Core.DTOs.Accounts;

/// <summary>
/// Search and paging input of the ledger list.
/// </summary>
public class AccLedgerSearchDto
{
}
