/*
 * Holds an importer's registration details (Iec, Gstin, customs port code and AdCode) against an
 * accounting ledger. It can also record a branch code and has default and active flags.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Accounts;

namespace IxneRex.Core.Entities.Warehouse.Masters;

public class WhImporterProfile : BaseEntity
{
    public long Id { get; set; }
    public long AccLedgerId { get; set; }
    public AccLedger AccLedger { get; set; } = null!;
    public string? BranchCode { get; set; }
    public string Iec { get; set; } = "";
    public string? Gstin { get; set; }
    public string? CustomsPortCode { get; set; }
    public string? AdCode { get; set; }
    public bool IsDefault { get; set; }
    public bool IsActive { get; set; } = true;
}
