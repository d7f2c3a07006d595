/*
 * Customs bond data for one cargo inward, reached from it through the single BondDetails reference
 * and linked back by CargoInwardId. It holds the into-bond bill of entry number, date and port,
 * the bond code, number, date and value, the assessable value and duty, the IgmNo reference, the
 * Icegate reference and the warehousing expiry.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Warehouse.Transactions;

public class WhCargoInwardBond : BaseEntity
{
    public long Id { get; set; }
    public long CargoInwardId { get; set; }
    public WhCargoInward CargoInward { get; set; } = null!;
    public string IntoBondBillOfEntryNo { get; set; } = "";
    /// <summary>
    /// A non-nullable date left unset holds DateTime.MinValue.
    /// </summary>
    public DateTime IntoBondBillOfEntryDate { get; set; }
    public string BillOfEntryPortCode { get; set; } = "";
    public string BondCode { get; set; } = "";
    public string BondNo { get; set; } = "";
    public DateTime? BondDate { get; set; }
    public decimal? BondValue { get; set; }
    public decimal? AssessableValue { get; set; }
    public decimal? DutyAmount { get; set; }
    public string? IgmNo { get; set; }
    public DateTime? IgmDate { get; set; }
    public string? IcegateReference { get; set; }
    public DateTime? WarehousingExpiryDate { get; set; }
    public string? CustomsStatus { get; set; }
}
