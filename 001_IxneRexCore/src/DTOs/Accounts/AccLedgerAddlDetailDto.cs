namespace IxneRex.Core.DTOs.Accounts;

/// <summary>
/// A ledger's live additional details as read back.
/// </summary>
public class AccLedgerAddlDetailDto
{
    public long AccLedgerAddlId { get; set; }
    public long AccLedgerId { get; set; }
    public string? ShortName { get; set; }
    public string? DLNo20B { get; set; }
    public DateOnly? DLNo20BExpiry { get; set; }
    public string? DLNo21B { get; set; }
    public DateOnly? DLNo21BExpiry { get; set; }
    public string? DLNo20 { get; set; }
    public DateOnly? DLNo20Expiry { get; set; }
    public string? FssaiNo { get; set; }
    public DateOnly? FssaiExpiryDate { get; set; }
    public string? MsmeNo { get; set; }
    public string? UdyamNo { get; set; }
    public string? IeCode { get; set; }
    public string? BusinessType { get; set; }
    public string? Territory { get; set; }
    public string? Remarks { get; set; }
    public bool IsActive { get; set; }
}
