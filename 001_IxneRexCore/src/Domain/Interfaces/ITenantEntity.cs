/*
 * Ties an entity to both a company and a branch by long identifiers.
 */
namespace IxneRex.Core.Domain.Interfaces
{
    public interface ITenantEntity
    {
        long CompanyId { get; set; }
        long BranchId { get; set; }
    }
}
