namespace IxneRex.Core.DTOs.Accounts;

/// <summary>
/// Edit form of a ledger.
/// </summary>
public class AccLedgerEditDto
{
}
