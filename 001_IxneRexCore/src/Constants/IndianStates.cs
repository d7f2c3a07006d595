/*
 * Lists Indian states and union territories as code-and-name pairs and checks or normalises a
 * free-text state name against that list. Both checks match on the name only, so "33" is not
 * recognised even though it is a code in the list.
 */
namespace IxneRex.Core.Constants;

/// <summary>
/// All India states/UTs — Customer / Supplier / master state dropdowns.
/// </summary>
public static class IndianStates
{
    public sealed record Option(string Code, string Name)
    {
        /// <summary>
        /// Shows the name with the code in brackets, e.g. "Tamil Nadu (33)".
        /// </summary>
        public string DisplayName => $"{Name} ({Code})";
    }

    public static IReadOnlyList<Option> All { get; } =
    [
        new Option("35", "Andaman and Nicobar Islands"),
        new Option("37", "Andhra Pradesh"),
        new Option("12", "Arunachal Pradesh"),
        new Option("18", "Assam"),
        new Option("10", "Bihar"),
        new Option("04", "Chandigarh"),
        new Option("22", "Chhattisgarh"),
        new Option("26", "Dadra and Nagar Haveli and Daman and Diu"),
        new Option("07", "Delhi"),
        new Option("30", "Goa"),
        new Option("24", "Gujarat"),
        new Option("06", "Haryana"),
        new Option("02", "Himachal Pradesh"),
        new Option("01", "Jammu and Kashmir"),
        new Option("20", "Jharkhand"),
        new Option("29", "Karnataka"),
        new Option("32", "Kerala"),
        new Option("38", "Ladakh"),
        new Option("31", "Lakshadweep"),
        new Option("23", "Madhya Pradesh"),
        new Option("27", "Maharashtra"),
        new Option("14", "Manipur"),
        new Option("17", "Meghalaya"),
        new Option("15", "Mizoram"),
        new Option("13", "Nagaland"),
        new Option("21", "Odisha"),
        new Option("34", "Puducherry"),
        new Option("03", "Punjab"),
        new Option("08", "Rajasthan"),
        new Option("11", "Sikkim"),
        new Option("33", "Tamil Nadu"),
        new Option("36", "Telangana"),
        new Option("16", "Tripura"),
        new Option("09", "Uttar Pradesh"),
        new Option("05", "Uttarakhand"),
        new Option("19", "West Bengal")
    ];

    /// <summary>
    /// Null or blank input counts as valid, so an empty optional field passes. Any other value must
    /// equal a listed name once trimmed, ignoring case, so " kerala " is valid.
    /// </summary>
    public static bool IsValid(string? value) =>
        string.IsNullOrWhiteSpace(value) ||
        All.Any(x => x.Name.Equals(value.Trim(), StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Returns the list's own spelling of a match, so "tamil nadu" becomes "Tamil Nadu". Blank
    /// input and unknown names both return null, so the result alone cannot tell them apart.
    /// </summary>
    public static string? Normalize(string? value) =>
        string.IsNullOrWhiteSpace(value)
            ? null
            : All.FirstOrDefault(x => x.Name.Equals(value.Trim(), StringComparison.OrdinalIgnoreCase))?.Name;
}
