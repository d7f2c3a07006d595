/*
 * Editable form of a service inward. It carries IDs instead of filled-in names and has only
 * accessory lines, with no job list, branch or status, which the read model holds.
 */
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.DTOs.Service;

public class SrvServiceInwardEntryDto
{
    #region Properties
    public long SrvServiceInwardId { get; set; }
    /// <summary>
    /// Nullable here, while SrvServiceInwardDto holds a non-null string that starts empty.
    /// </summary>
    public string? ServiceNumber { get; set; }
    public long LedgerId { get; set; }
    public string CustomerName { get; set; } = "";
    public long? SrvServiceCustomerId { get; set; }
    public string? ContactPerson { get; set; }
    public string? MobileNo { get; set; }
    public string? CustomerEmail { get; set; }
    public string? CustomerCity { get; set; }
    public string? CustomerPinCode { get; set; }
    public long? AssetId { get; set; }
    public bool IsNewAsset { get; set; }
    public long? ItemId { get; set; }
    public long? CategoryId { get; set; }
    public long? BrandId { get; set; }
    public string? Model { get; set; }
    public string? SerialNumber { get; set; }
    public string? AssetNumber { get; set; }
    /// <summary>
    /// Read from DateTime.Today each time an instance is created, so it holds midnight of the
    /// current local date. The enum defaults below match those of SrvServiceInwardDto.
    /// </summary>
    public DateTime ServiceDate { get; set; } = DateTime.Today;
    public SrvCoverageType CoverageType { get; set; } = SrvCoverageType.Chargeable;
    public SrvActivityType ActivityType { get; set; } = SrvActivityType.Repair;
    public SrvPriority Priority { get; set; } = SrvPriority.Normal;
    public SrvPhysicalCondition PhysicalCondition { get; set; } = SrvPhysicalCondition.Normal;
    public DateTime? ExpectedDeliveryDate { get; set; }
    public long? ComplaintId { get; set; }
    public string? ComplaintDescription { get; set; }
    public string? CustomerRemarks { get; set; }
    public string? DamageDescription { get; set; }
    public string? ReceivedBy { get; set; }
    public string? Remarks { get; set; }
    #endregion

    #region Child Collections
    /// <summary>
    /// Starts empty on every new instance, so lines can be added without a null check.
    /// </summary>
    public List<SrvServiceInwardAccessoryEntryDto> Accessories { get; set; } = new();
    #endregion
}
