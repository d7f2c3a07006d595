/*
 * Read model for a service inward, the intake record for an item brought in for service. It holds
 * the customer, asset, coverage, complaint and status details, along with names already filled in,
 * such as ItemName and ComplaintName. Its Accessories and Jobs lists carry the accessory rows and
 * the job cards under this inward, and both start empty rather than null.
 */
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.DTOs.Service;

public class SrvServiceInwardDto
{
    #region Properties
    public long SrvServiceInwardId { get; set; }
    public string ServiceNumber { get; set; } = "";
    public long BranchId { get; set; }
    public DateTime ServiceDate { get; set; }
    public long LedgerId { get; set; }
    public string CustomerName { get; set; } = "";
    public long? SrvServiceCustomerId { get; set; }
    public string? ContactPerson { get; set; }
    public string? MobileNo { get; set; }
    public string? CustomerEmail { get; set; }
    public string? CustomerCity { get; set; }
    public string? CustomerPinCode { get; set; }
    public long? AssetId { get; set; }
    /// <summary>
    /// A plain flag beside the nullable AssetId; nothing here keeps the two consistent.
    /// </summary>
    public bool IsNewAsset { get; set; }
    public long? ItemId { get; set; }
    public string? ItemName { get; set; }
    public long? CategoryId { get; set; }
    public long? BrandId { get; set; }
    public string? Model { get; set; }
    public string? SerialNumber { get; set; }
    public string? AssetNumber { get; set; }
    /// <summary>
    /// New instances start as Chargeable coverage, Repair activity, Normal priority and Normal
    /// condition, with Status at Received.
    /// </summary>
    public SrvCoverageType CoverageType { get; set; } = SrvCoverageType.Chargeable;
    public SrvActivityType ActivityType { get; set; } = SrvActivityType.Repair;
    public SrvPriority Priority { get; set; } = SrvPriority.Normal;
    public SrvPhysicalCondition PhysicalCondition { get; set; } = SrvPhysicalCondition.Normal;
    public DateTime? ExpectedDeliveryDate { get; set; }
    public long? ComplaintId { get; set; }
    public string? ComplaintName { get; set; }
    public string? ComplaintDescription { get; set; }
    public string? CustomerRemarks { get; set; }
    public string? DamageDescription { get; set; }
    public string? ReceivedBy { get; set; }
    public string? Remarks { get; set; }
    public SrvInwardStatus Status { get; set; } = SrvInwardStatus.Received;
    /// <summary>
    /// Nullable, so null is kept apart from false for both warranty and AMC.
    /// </summary>
    public bool? IsWarrantyValid { get; set; }
    public bool? IsAMCActive { get; set; }
    #endregion

    #region Child Collections
    public List<SrvServiceInwardAccessoryDto> Accessories { get; set; } = new();
    public List<SrvServiceJobDto> Jobs { get; set; } = new();
    #endregion
}
