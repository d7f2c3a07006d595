/*
 * Ways a bill amount links to a reference, numbered 1 to 4. Zero is unnamed.
 */
namespace IxneRex.Core.Enums.Accounts
{
    public enum BillReferenceType
    {
        NewReference = 1,
        AgainstReference = 2,
        Advance = 3,
        OnAccount = 4
    }
}
