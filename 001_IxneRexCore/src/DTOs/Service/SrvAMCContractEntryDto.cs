/*
 * Holds the fields an AMC contract form submits. Unlike the read shape, it has no BranchId or
 * AssetSerial, so neither value can come from the caller through this type.
 */
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.DTOs.Service;

public class SrvAMCContractEntryDto
{
    public long SrvAMCContractId { get; set; }
    public string AMCNumber { get; set; } = "";

    public long LedgerId { get; set; }
    public string? CustomerName { get; set; }
    public string? ContactNo { get; set; }
    public string? EmailId { get; set; }
    public string? City { get; set; }
    public string? PinCode { get; set; }

    public long? SrvServiceCustomerId { get; set; }
    public long? AssetId { get; set; }

    public string? Plan { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public string? Coverage { get; set; }
    public int? Visits { get; set; }
    public decimal Charges { get; set; }
    /// <summary>
    /// Defaults to Draft, so a submission that omits the status arrives as Draft.
    /// </summary>
    public SrvContractStatus Status { get; set; } = SrvContractStatus.Draft;
    public string? Remarks { get; set; }
}
