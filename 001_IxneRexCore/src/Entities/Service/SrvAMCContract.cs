/*
 * Holds one service contract for a customer ledger, optionally tied to a service customer and a
 * customer asset. It stores the contract period, coverage, visit count, charges, remarks and a
 * status.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.Entities.Service;

public class SrvAMCContract : BaseEntity
{
    public long SrvAMCContractId { get; set; }
    public long BranchId { get; set; }
    public long LedgerId { get; set; }
    /// <summary>
    /// Navigation properties start null. The null! only silences the nullable warning, so each
    /// stays null until something assigns it.
    /// </summary>
    public AccLedger Ledger { get; set; } = null!;
    public long? SrvServiceCustomerId { get; set; }
    public SrvServiceCustomer ServiceCustomer { get; set; } = null!;
    /// <summary>
    /// These contact fields are stored on the contract itself, separately from the linked service
    /// customer.
    /// </summary>
    public string? CustomerName { get; set; }
    public string? ContactNo { get; set; }
    public string? EmailId { get; set; }
    public string? City { get; set; }
    public string? PinCode { get; set; }
    public long? AssetId { get; set; }
    public SrvCustomerAsset Asset { get; set; } = null!;
    public string AMCNumber { get; set; } = string.Empty;
    public string? Plan { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public string? Coverage { get; set; }
    public int? Visits { get; set; }
    public decimal Charges { get; set; }
    public string? Remarks { get; set; }
    /// <summary>
    /// A new contract starts as Draft.
    /// </summary>
    public SrvContractStatus Status { get; set; } = SrvContractStatus.Draft;
}
