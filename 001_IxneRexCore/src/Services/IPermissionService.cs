/*
 * Declares role permission checks by menu code, one of which also takes branch and company, and
 * listing a role's menu codes.
 */
namespace IxneRex.Core.Services
{
    public interface IPermissionService
    {
        Task<bool> HasPermissionAsync(long roleId, string menuCode);
        Task<bool> HasEffectivePermissionAsync(long roleId, string menuCode, long branchId, long companyId);
        Task<List<string>> GetRoleMenusAsync(long roleId);
    }
}
