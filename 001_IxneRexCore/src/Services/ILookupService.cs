/*
 * Declares fetching branch and company lists as LookupItem entries.
 */
using IxneRex.Core.Models.Shared;

namespace IxneRex.Core.Services
{
    public interface ILookupService
    {
        Task<List<LookupItem>> GetBranchesAsync();
        Task<List<LookupItem>> GetCompaniesAsync();
    }
}
