/*
 * Transfer priorities rising with value: Normal 0, Urgent 1, Critical 2.
 */
namespace IxneRex.Core.Enums.Inventory
{
    public enum TransferPriority
    {
        Normal = 0,

        Urgent = 1,
        
        Critical = 2
    }
}
