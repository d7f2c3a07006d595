/*
 * Stores extra statutory data for one ledger. It is joined through AccLedgerId and the AccLedger
 * navigation, which pairs with AccLedger.AdditionalInfo.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Accounts;

/// <summary>
/// Additional statutory details of a ledger (licences, FSSAI, MSME, Udyam, IE code), at most one
/// row per ledger.
/// </summary>
public class AccLedgerAddl : BaseEntity
{
    public long AccLedgerAddlId { get; set; }

    public long AccLedgerId { get; set; }
    /// <summary>
    /// null! only silences the nullable warning; the navigation stays null until set or loaded.
    /// </summary>
    public AccLedger AccLedger { get; set; } = null!;

    public string? ShortName { get; set; }

    /// <summary>
    /// Three fixed licence slots, each number paired with its own nullable expiry date, so a number
    /// may be stored without a date.
    /// </summary>
    public string? LicenseNo1 { get; set; }
    public DateOnly? LicenseExpiryDate1 { get; set; }
    public string? LicenseNo2 { get; set; }
    public DateOnly? LicenseExpiryDate2 { get; set; }
    public string? LicenseNo3 { get; set; }
    public DateOnly? LicenseExpiryDate3 { get; set; }

    public string? FssaiNo { get; set; }
    public DateOnly? FssaiExpiryDate { get; set; }
    public string? MsmeNo { get; set; }
    public string? UdyamNo { get; set; }
    public string? IeCode { get; set; }

    public string? BusinessType { get; set; }
    public string? Territory { get; set; }
    public string? Remarks { get; set; }

    /// <summary>
    /// Starts true, and is kept apart from the ledger's own IsActive flag.
    /// </summary>
    public bool IsActive { get; set; } = true;
}
