/*
 * Converts service enums into the text shown on screens, prints and reports, with one method per
 * enum, and holds the Series string constants. Each method is a switch whose default arm returns
 * value.ToString(). A member added later without an arm shows its member name, and an undefined
 * numeric value shows its number. Changing a label here changes only what users see, not the enum
 * values.
 */
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.Constants.Service;

/// <summary>
/// UI / print / report labels for Service enums — display-only (enum codes DB-la stay).
/// </summary>
public static class SrvEnumLabels
{
    /// <summary>
    /// AMC stays as the uppercase abbreviation, the same text as its member name.
    /// </summary>
    public static string Coverage(SrvCoverageType value) => value switch
    {
        SrvCoverageType.Warranty => "Warranty",
        SrvCoverageType.AMC => "AMC",
        SrvCoverageType.Chargeable => "Chargeable",
        _ => value.ToString()
    };

    /// <summary>
    /// Multi-word members get spaced labels: PreventiveMaintenance becomes "Preventive Maintenance"
    /// and PickupDelivery becomes "Pickup / Delivery".
    /// </summary>
    public static string Activity(SrvActivityType value) => value switch
    {
        SrvActivityType.Repair => "Repair",
        SrvActivityType.Installation => "Installation",
        SrvActivityType.PreventiveMaintenance => "Preventive Maintenance",
        SrvActivityType.Inspection => "Inspection",
        SrvActivityType.Breakdown => "Breakdown",
        SrvActivityType.OnSiteService => "On-Site Service",
        SrvActivityType.PickupDelivery => "Pickup / Delivery",
        SrvActivityType.Upgrade => "Upgrade",
        SrvActivityType.Training => "Training",
        SrvActivityType.Other => "Other",
        _ => value.ToString()
    };

    /// <summary>
    /// InProgress and ReadyForDelivery get spaced labels. Received, Delivered and Cancelled match
    /// their member names.
    /// </summary>
    public static string InwardStatus(SrvInwardStatus value) => value switch
    {
        SrvInwardStatus.Received => "Received",
        SrvInwardStatus.InProgress => "In Progress",
        SrvInwardStatus.ReadyForDelivery => "Ready for Delivery",
        SrvInwardStatus.Delivered => "Delivered",
        SrvInwardStatus.Cancelled => "Cancelled",
        _ => value.ToString()
    };

    /// <summary>
    /// WaitingForApproval shows as "Waiting for Customer Approval", wording that does not come from
    /// the member name. To find this label from screen text, search for the label, not the member
    /// name.
    /// </summary>
    public static string JobStatus(SrvJobStatus value) => value switch
    {
        SrvJobStatus.Received => "Received",
        SrvJobStatus.Assigned => "Assigned",
        SrvJobStatus.UnderInspection => "Under Inspection",
        SrvJobStatus.WaitingForApproval => "Waiting for Customer Approval",
        SrvJobStatus.WaitingForSpare => "Waiting for Spare",
        SrvJobStatus.UnderRepair => "Under Repair",
        SrvJobStatus.Testing => "Testing",
        SrvJobStatus.ReadyForDelivery => "Ready for Delivery",
        SrvJobStatus.Delivered => "Delivered",
        SrvJobStatus.Cancelled => "Cancelled",
        _ => value.ToString()
    };

    public static string ApprovalStatus(SrvApprovalStatus value) => value switch
    {
        SrvApprovalStatus.Pending => "Pending",
        SrvApprovalStatus.Approved => "Approved",
        SrvApprovalStatus.Rejected => "Rejected",
        _ => value.ToString()
    };

    /// <summary>
    /// Normal has its own label next to Low, Medium, High and Urgent. The switch only maps names
    /// and implies no ranking.
    /// </summary>
    public static string Priority(SrvPriority value) => value switch
    {
        SrvPriority.Normal => "Normal",
        SrvPriority.Low => "Low",
        SrvPriority.Medium => "Medium",
        SrvPriority.High => "High",
        SrvPriority.Urgent => "Urgent",
        _ => value.ToString()
    };

    /// <summary>
    /// MissingParts, LiquidDamage and PhysicalDamage get spaced labels.
    /// </summary>
    public static string PhysicalCondition(SrvPhysicalCondition value) => value switch
    {
        SrvPhysicalCondition.Normal => "Normal",
        SrvPhysicalCondition.Damaged => "Damaged",
        SrvPhysicalCondition.Scratched => "Scratched",
        SrvPhysicalCondition.Broken => "Broken",
        SrvPhysicalCondition.MissingParts => "Missing Parts",
        SrvPhysicalCondition.LiquidDamage => "Liquid Damage",
        SrvPhysicalCondition.PhysicalDamage => "Physical Damage",
        SrvPhysicalCondition.Other => "Other",
        _ => value.ToString()
    };

    public static string DeliveryStatus(SrvDeliveryStatus value) => value switch
    {
        SrvDeliveryStatus.Pending => "Pending",
        SrvDeliveryStatus.Delivered => "Delivered",
        SrvDeliveryStatus.Cancelled => "Cancelled",
        _ => value.ToString()
    };

    public static string ContractStatus(SrvContractStatus value) => value switch
    {
        SrvContractStatus.Draft => "Draft",
        SrvContractStatus.Active => "Active",
        SrvContractStatus.Expired => "Expired",
        SrvContractStatus.Cancelled => "Cancelled",
        _ => value.ToString()
    };

    public static string AssetStatus(SrvAssetStatus value) => value switch
    {
        SrvAssetStatus.Active => "Active",
        SrvAssetStatus.Inactive => "Inactive",
        SrvAssetStatus.Scrapped => "Scrapped",
        _ => value.ToString()
    };

    public static string BillingStatus(SrvBillingStatus value) => value switch
    {
        SrvBillingStatus.Draft => "Draft",
        SrvBillingStatus.Billed => "Billed",
        SrvBillingStatus.Cancelled => "Cancelled",
        _ => value.ToString()
    };

    /// <summary>
    /// These are const, so their values are copied into calling code at compile time. A change
    /// means rebuilding the callers.
    /// </summary>
    public static class Series
    {
        public const string Module = "SRV";
        public const string Inward = "INWARD";
        public const string JobCard = "JOB";
        public const string Delivery = "DELIVERY";
        public const string AMC = "AMC";
        public const string Billing = "BILL";
        public const string Asset = "ASSET";
    }
}
