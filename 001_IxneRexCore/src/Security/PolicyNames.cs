/*
 * Holds constant names for two authorization policies: admin-only and authenticated.
 */
namespace IxneRex.Core.Security
{
    public static class PolicyNames
    {
        public const string AdminOnly = "AdminOnly";
        public const string Authenticated = "Authenticated";
    }
}
