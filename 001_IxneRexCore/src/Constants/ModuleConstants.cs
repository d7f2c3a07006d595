/*
 * Holds one module name constant, "Core", which has the same value as ModuleNames.Core.
 */
namespace IxneRex.Core.Constants
{
    public static class ModuleConstants
    {
        public const string Core =
            "Core";
    }
}
