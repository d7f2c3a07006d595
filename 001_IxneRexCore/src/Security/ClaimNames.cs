/*
 * Holds constant claim type names for user, company, branch and role identifiers.
 */
namespace IxneRex.Core.Security
{
    public static class ClaimNames
    {
        public const string UserId = "UserId";
        public const string CompanyId = "CompanyId";
        public const string BranchId = "BranchId";
        public const string RoleId = "RoleId";
    }
}
