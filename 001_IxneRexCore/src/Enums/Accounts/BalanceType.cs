/*
 * Debit or credit side of a balance, numbered from 1. Zero is unnamed.
 */
namespace IxneRex.Core.Enums.Accounts
{
    public enum BalanceType
    {
        Debit   = 1,
        Credit  = 2
    }
}
