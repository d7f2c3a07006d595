/*
 * Captures an item booked in for service. It holds the customer ledger and optional service
 * customer, and the asset by AssetId or flagged new, with item, category, brand, model and serial.
 * It also records coverage and activity type, priority, complaint, physical condition, who
 * received it and a status. It owns the accessory lines handed over with the item and the jobs
 * opened against it, and deliveries and bills point back to it through SrvServiceInwardId.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.Entities.Service;

public class SrvServiceInward : BaseEntity
{
    public long SrvServiceInwardId { get; set; }
    public long BranchId { get; set; }
    public string ServiceNumber { get; set; } = string.Empty;
    public DateTime ServiceDate { get; set; }
    public long LedgerId { get; set; }
    public AccLedger Ledger { get; set; } = null!;
    public long? SrvServiceCustomerId { get; set; }
    public SrvServiceCustomer ServiceCustomer { get; set; } = null!;
    public string? CustomerName { get; set; }
    public string? ContactPerson { get; set; }
    public string? MobileNo { get; set; }
    public string? CustomerEmail { get; set; }
    public string? CustomerCity { get; set; }
    public string? CustomerPinCode { get; set; }
    public long? AssetId { get; set; }
    public SrvCustomerAsset Asset { get; set; } = null!;
    public bool IsNewAsset { get; set; }
    public long? ItemId { get; set; }
    public InvItem Item { get; set; } = null!;
    public long? CategoryId { get; set; }
    public InvItemCategory Category { get; set; } = null!;
    public long? BrandId { get; set; }
    public InvBrand Brand { get; set; } = null!;
    public string? Model { get; set; }
    public string? SerialNumber { get; set; }
    public string? AssetNumber { get; set; }
    /// <summary>
    /// Unless set otherwise, an inward defaults to Chargeable coverage, Repair activity, Normal
    /// priority, Normal physical condition and Received status.
    /// </summary>
    public SrvCoverageType CoverageType { get; set; } = SrvCoverageType.Chargeable;
    public SrvActivityType ActivityType { get; set; } = SrvActivityType.Repair;
    public DateTime? ExpectedDeliveryDate { get; set; }
    public SrvPriority Priority { get; set; } = SrvPriority.Normal;
    public long? ComplaintId { get; set; }
    public SrvComplaint Complaint { get; set; } = null!;
    public string? ComplaintDescription { get; set; }
    public string? CustomerRemarks { get; set; }
    public SrvPhysicalCondition PhysicalCondition { get; set; } = SrvPhysicalCondition.Normal;
    public string? DamageDescription { get; set; }
    public string? ReceivedBy { get; set; }
    public string? Remarks { get; set; }
    /// <summary>
    /// Both flags are nullable, so null is a third state beside true and false and must be handled
    /// separately when read.
    /// </summary>
    public bool? IsWarrantyValid { get; set; }
    public bool? IsAMCActive { get; set; }
    public SrvInwardStatus Status { get; set; } = SrvInwardStatus.Received;
    /// <summary>
    /// Both collections start as empty lists, never null, so callers can add lines without creating
    /// the list first.
    /// </summary>
    public ICollection<SrvServiceInwardAccessory> Accessories { get; set; } = new List<SrvServiceInwardAccessory>();
    public ICollection<SrvServiceJob> Jobs { get; set; } = new List<SrvServiceJob>();
}
