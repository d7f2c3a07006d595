/*
 * Declares fetching menus for a role, with an overload that also takes branch and company ids.
 */
using IxneRex.Core.Entities.Administration;

namespace IxneRex.Core.Services
{
    public interface IMenuService
    {
        Task<List<AdmMenu>> GetMenusAsync(long roleId);
        Task<List<AdmMenu>> GetMenusAsync(long roleId, long branchId, long companyId);
    }
}
