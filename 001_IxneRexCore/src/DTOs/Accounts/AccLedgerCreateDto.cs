namespace IxneRex.Core.DTOs.Accounts;

/// <summary>
/// Form of a new ledger.
/// </summary>
public class AccLedgerCreateDto
{
}
