/*
 * Ties an entity to a company through a settable long id.
 */
namespace IxneRex.Core.Interfaces
{
    public interface ICompanyEntity
    {
        long CompanyId { get; set; }
    }
}
