/*
 * Carries an AMC contract as read back for display. It adds BranchId and AssetSerial, which the
 * entry shape does not send, and keeps customer contact fields next to the ledger id.
 */
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.DTOs.Service;

public class SrvAMCContractDto
{
    public long SrvAMCContractId { get; set; }
    public long BranchId { get; set; }
    public string AMCNumber { get; set; } = "";

    public long LedgerId { get; set; }
    public string? CustomerName { get; set; }
    public string? ContactNo { get; set; }
    public string? EmailId { get; set; }
    public string? City { get; set; }
    public string? PinCode { get; set; }

    public long? SrvServiceCustomerId { get; set; }
    public long? AssetId { get; set; }
    public string? AssetSerial { get; set; }

    public string? Plan { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public string? Coverage { get; set; }
    public int? Visits { get; set; }
    public decimal Charges { get; set; }
    /// <summary>
    /// Starts as Draft when the object is built without a status.
    /// </summary>
    public SrvContractStatus Status { get; set; } = SrvContractStatus.Draft;
    public string? Remarks { get; set; }
}
