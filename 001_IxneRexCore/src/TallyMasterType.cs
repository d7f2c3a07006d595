namespace IxneRex.Core;

/// <summary>
/// The master types that can be sent to or checked against Tally, keyed by the strings the Tally
/// services switch on: ledger, item, itemgroup, uom, godown.
/// </summary>
public static class TallyMasterType
{
    public static bool IsSupported(string masterType) =>
        masterType is "ledger" or "item" or "itemgroup" or "uom" or "godown";

    /// <summary>
    /// The name shown in messages; an unknown key is returned as given.
    /// </summary>
    public static string DisplayName(string masterType) => masterType switch
    {
        "ledger" => "Ledger",
        "item" => "Stock Item",
        "itemgroup" => "Stock Group",
        "uom" => "Unit",
        "godown" => "Godown",
        _ => masterType
    };
}
