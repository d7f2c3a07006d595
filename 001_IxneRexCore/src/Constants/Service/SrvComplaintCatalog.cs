/*
 * Maps each service category name to a built-in list of complaint texts. Categories gives the five
 * category names in a fixed order, and Names returns the defaults for one of them. The category
 * constants are both the public names and the switch keys in Names, so editing a constant changes
 * both at once.
 */
namespace IxneRex.Core.Constants.Service;

/// <summary>
/// Default Complaint Master data per category.
/// </summary>
public static class SrvComplaintCatalog
{
    public const string ComputerLaptop = "Computer / Laptop";
    public const string Printer = "Printer";
    public const string TvHomeAppliance = "TV / Home Appliance";
    public const string XeroxCopier = "Xerox / Copier";
    public const string GeneralService = "General Service Complaints";

    /// <summary>
    /// Holds the same five values that Names handles. A new category needs a constant, an entry
    /// here, an arm in Names and its own defaults array.
    /// </summary>
    public static readonly IReadOnlyList<string> Categories =
    [
        ComputerLaptop,
        Printer,
        TvHomeAppliance,
        XeroxCopier,
        GeneralService
    ];

    /// <summary>
    /// Matches the exact string, including case and spacing. "printer", "Printer " and null all
    /// return null, while "Printer" returns the ten printer complaints. The private arrays below
    /// are reachable only through this method.
    /// </summary>
    public static IReadOnlyList<string>? Names(string? category) => category switch
    {
        ComputerLaptop => ComputerLaptopDefaults,
        Printer => PrinterDefaults,
        TvHomeAppliance => TvHomeApplianceDefaults,
        XeroxCopier => XeroxCopierDefaults,
        GeneralService => GeneralServiceDefaults,
        _ => null
    };

    /// <summary>
    /// Holds fifteen entries covering power, display, input, connectivity and performance faults.
    /// </summary>
    private static readonly string[] ComputerLaptopDefaults =
    [
        "Laptop not powering on",
        "Laptop shutting down automatically",
        "System running very slow",
        "Windows not booting",
        "Laptop overheating",
        "Battery not charging",
        "Charger not working",
        "Screen display not coming",
        "Screen flickering",
        "Keyboard not working",
        "Touchpad not working",
        "Wi-Fi not connecting",
        "USB ports not working",
        "No sound from speakers",
        "System hanging frequently"
    ];

    /// <summary>
    /// Holds ten entries.
    /// </summary>
    private static readonly string[] PrinterDefaults =
    [
        "Printer not powering on",
        "Paper getting jammed",
        "Print quality is poor",
        "Printer printing blank pages",
        "Printing is very slow",
        "Paper not feeding properly",
        "Toner/ink not detecting",
        "Printer showing error",
        "Printer not connecting to computer",
        "Duplex printing not working"
    ];

    /// <summary>
    /// Holds twelve entries that mix TV faults with washing machine, refrigerator and AC faults
    /// under one category.
    /// </summary>
    private static readonly string[] TvHomeApplianceDefaults =
    [
        "TV not powering on",
        "No picture but sound available",
        "No sound",
        "Screen displaying lines",
        "Remote not working",
        "TV switching off automatically",
        "Washing machine not starting",
        "Washing machine making unusual noise",
        "Water not draining",
        "Refrigerator not cooling",
        "Refrigerator making unusual noise",
        "AC not cooling properly"
    ];

    /// <summary>
    /// Holds ten entries.
    /// </summary>
    private static readonly string[] XeroxCopierDefaults =
    [
        "Machine not powering on",
        "Paper jam frequently occurring",
        "Copies are too light",
        "Copies are too dark",
        "Lines appearing on copies",
        "Paper feeding problem",
        "Printing/copying is slow",
        "Toner not fixing properly",
        "Scanner not working",
        "Machine showing error code"
    ];

    /// <summary>
    /// Holds ten entries with no device-specific wording.
    /// </summary>
    private static readonly string[] GeneralServiceDefaults =
    [
        "Unit completely dead",
        "Intermittent problem",
        "Not working properly",
        "Abnormal noise",
        "Overheating",
        "Physical damage",
        "Performance is very low",
        "Problem occurs intermittently",
        "Requires inspection",
        "Customer unable to identify exact problem"
    ];
}
