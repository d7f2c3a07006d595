/*
 * Cache key strings for company, branch and user data. Readers and writers must use the same key.
 */
namespace IxneRex.Core.Constants
{
    public static class CacheKeys
    {
        public const string Companies =
            "companies";

        public const string Branches =
            "branches";

        public const string Users =
            "users";
    }
}
