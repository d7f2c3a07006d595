/*
 * Header of a cargo receipt into a warehouse. It records the number, date, type and status, the
 * importer ledger and optional importer profile, transport and document references, and an
 * optional receiving location. Item lines hang off Details, and customs bond data, when present,
 * sits in the single BondDetails record.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Warehouse.Masters;
using IxneRex.Core.Enums.Warehouse;

namespace IxneRex.Core.Entities.Warehouse.Transactions;

public class WhCargoInward : BaseEntity
{
    public long Id { get; set; }
    public long BranchId { get; set; }
    public string InwardNo { get; set; } = "";
    public DateTime InwardDate { get; set; }
    public CargoInwardType InwardType { get; set; }
    /// <summary>
    /// Status has no initializer, so it starts at the enum's zero value, unlike the service
    /// entities, which set an explicit default.
    /// </summary>
    public CargoInwardStatus Status { get; set; }
    public long WarehouseId { get; set; }
    public WhWarehouse Warehouse { get; set; } = null!;
    public long? ReceivingLocationId { get; set; }
    public WhLocation? ReceivingLocation { get; set; }
    public long ImporterLedgerId { get; set; }
    public AccLedger ImporterLedger { get; set; } = null!;
    public long? ImporterProfileId { get; set; }
    public WhImporterProfile? ImporterProfile { get; set; }
    public string? SupplierInvoiceNo { get; set; }
    public DateTime? SupplierInvoiceDate { get; set; }
    public string? TransporterName { get; set; }
    public string? VehicleNo { get; set; }
    public string? ContainerNo { get; set; }
    public string? SealNo { get; set; }
    public string? DeliveryChallanNo { get; set; }
    public string? EWayBillNo { get; set; }
    public string? Remarks { get; set; }
    public ICollection<WhCargoInwardDetail> Details { get; set; } = new List<WhCargoInwardDetail>();
    public WhCargoInwardBond? BondDetails { get; set; }
}
