/*
 * Claim type names for user, company, branch, role and tenant code. Each constant's value is the
 * same as its member name.
 */
namespace IxneRex.Core.Constants
{
    public static class ClaimConstants
    {
        public const string UserId =
            "UserId";

        public const string CompanyId =
            "CompanyId";

        public const string BranchId =
            "BranchId";

        public const string RoleId =
            "RoleId";

        public const string TenantCode =
            "TenantCode";
    }
}
