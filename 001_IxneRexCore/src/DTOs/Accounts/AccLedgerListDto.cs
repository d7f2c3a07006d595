namespace IxneRex.Core.DTOs.Accounts;

/// <summary>
/// One row of the ledger list.
/// </summary>
public class AccLedgerListDto
{
}
