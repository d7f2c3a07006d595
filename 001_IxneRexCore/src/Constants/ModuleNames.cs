/*
 * Names of five business modules as string constants. Core here has the same value as
 * ModuleConstants.Core.
 */
namespace IxneRex.Core.Constants
{
    public static class ModuleNames
    {
        public const string Core =
            "Core";

        public const string
            Accounts = "Accounts";

        public const string
            Inventory = "Inventory";

        public const string
            Sales = "Sales";

        public const string
            Purchase = "Purchase";
    }
}
