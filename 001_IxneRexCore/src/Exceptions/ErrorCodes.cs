/*
 * Error code strings ERR001 to ERR007, one for each category: validation, not found, duplicate,
 * unauthorized, forbidden, concurrency and business.
 */
namespace IxneRex.Core.Exceptions
{
    public static class ErrorCodes
    {
        public const string Validation =
            "ERR001";

        public const string NotFound =
            "ERR002";

        public const string Duplicate =
            "ERR003";

        public const string Unauthorized =
            "ERR004";

        public const string Forbidden =
            "ERR005";

        public const string Concurrency =
            "ERR006";

        public const string Business =
            "ERR007";
    }
}
