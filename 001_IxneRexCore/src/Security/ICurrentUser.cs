/*
 * Exposes the signed-in user's ids, name and whether they are authenticated.
 */
namespace IxneRex.Core.Security
{
    public interface ICurrentUser
    {
        long UserId { get; }
        long CompanyId { get; }
        long BranchId { get; }
        string UserName { get; }
        bool IsAuthenticated { get; }
    }
}
