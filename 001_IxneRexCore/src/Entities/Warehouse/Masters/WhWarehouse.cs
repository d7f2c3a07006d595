/*
 * Top of the storage hierarchy: a warehouse for a branch with contact details, a control type that
 * defaults to Normal, default and active flags, and its locations.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Warehouse;

namespace IxneRex.Core.Entities.Warehouse.Masters;

public class WhWarehouse : BaseEntity
{
    public long Id { get; set; }
    public long BranchId { get; set; }
    public string Code { get; set; } = "";
    public string Name { get; set; } = "";
    public string? Address { get; set; }
    public string? ContactPerson { get; set; }
    public string? MobileNo { get; set; }
    public WarehouseControlType ControlType { get; set; } = WarehouseControlType.Normal;
    public bool IsDefault { get; set; }
    public bool IsActive { get; set; } = true;

    // Bonded Warehouse Fields
    public string? CustomsWarehouseCode { get; set; }
    /// <summary>
    /// All of these are nullable, and this class does not tie them to ControlType, so any of them
    /// can be left empty whatever the control type.
    /// </summary>
    public string? CustomsLicenceNo { get; set; }
    public DateTime? CustomsLicenceDate { get; set; }
    public DateTime? CustomsLicenceExpiry { get; set; }
    public string? CustomsPortCode { get; set; }
    public string? CustomsOffice { get; set; }
    public string? BondOfficer { get; set; }
    public string? IcegateRegistrationNo { get; set; }

    public ICollection<WhLocation> Locations { get; set; } = new List<WhLocation>();
}
