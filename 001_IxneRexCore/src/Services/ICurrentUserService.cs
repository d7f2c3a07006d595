/*
 * Exposes the current user's ids and name, without an authentication flag.
 */
namespace IxneRex.Core.Services
{
    public interface ICurrentUserService
    {
        long UserId { get; }
        long CompanyId { get; }
        long BranchId { get; }
        string UserName { get; }
    }
}
