/*
 * Logs in by branch, user name and password, returning the user or null. Logout is separate.
 */
using IxneRex.Core.Entities.Administration;

namespace IxneRex.Core.Interfaces;

public interface IAuthenticationService
{
    Task<AdmUser?> LoginAsync(long branchId, string userName, string password);
    Task LogoutAsync();
}
