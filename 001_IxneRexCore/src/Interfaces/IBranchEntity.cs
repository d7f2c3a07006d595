/*
 * Ties an entity to a single branch through a settable long id.
 */
namespace IxneRex.Core.Interfaces
{
    public interface IBranchEntity
    {
        long BranchId { get; set; }
    }
}
