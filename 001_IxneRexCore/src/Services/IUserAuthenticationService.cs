/*
 * Declares listing active branches, logging in with name, password and branch, which may return no
 * user, and logging out.
 */
using IxneRex.Core.Entities.Administration;

namespace IxneRex.Core.Services
{
    public interface IUserAuthenticationService
    {
        Task<List<AdmBranch>> GetActiveBranchesAsync();
        Task<AdmUser?> LoginAsync(string loginName, string password, long branchId);
        Task LogoutAsync();
    }
}
