/*
 * Default currency code and default language-region culture name, as string constants.
 */
namespace IxneRex.Core.Constants
{
    public static class SystemDefaults
    {
        public const string
            DefaultCurrency = "INR";

        public const string
            DefaultLanguage =
                "en-IN";
    }
}
