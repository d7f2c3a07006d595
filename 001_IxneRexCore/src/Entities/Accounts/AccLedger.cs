/*
 * Holds one ledger's master data: its group, system type, opening balance, contact, GST and
 * address details, credit terms and feature switches. The group, additional info, bank accounts
 * and voucher lines are reached through navigation properties. Additional info is nullable, so a
 * ledger may have none.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums;
using IxneRex.Core.Enums.Accounts;

namespace IxneRex.Core.Entities.Accounts;

/// <summary>
/// Account ledger of a branch (party, bank, tax, income or expense account) under an account
/// group.
/// </summary>
public class AccLedger : BaseEntity
{
    public long AccLedgerId { get; set; }
    public long BranchId { get; set; }

    public string LedgerCode { get; set; } = string.Empty;
    public string LedgerName { get; set; } = string.Empty;
    public string? OwnerShortName { get; set; }
    public string? AliasName { get; set; }

    public long AccGroupId { get; set; }
    /// <summary>
    /// null! only silences the nullable warning; the property stays null until it is set or loaded,
    /// even though AccGroupId is required.
    /// </summary>
    public AccGroup AccGroup { get; set; } = null!;

    public LedgerSystemType SystemLedgerType { get; set; }

    /// <summary>
    /// The amount and its side are kept in two fields, so both must be read together to know the
    /// balance.
    /// </summary>
    public decimal OpeningBalance { get; set; }
    public BalanceType OpeningBalanceType { get; set; }

    public string? ContactPerson { get; set; }
    public string? MobileNo { get; set; }
    public string? EmailId { get; set; }

    public GstType GstType { get; set; }
    public string? GstNo { get; set; }
    public string? PanNo { get; set; }

    public string? Address1 { get; set; }
    public string? Address2 { get; set; }
    public string? City { get; set; }
    public string? District { get; set; }
    public string? State { get; set; }
    public string? Country { get; set; }
    public string? PinCode { get; set; }

    /// <summary>
    /// Both start at zero, and a new ledger has no credit terms until they are set.
    /// </summary>
    public decimal CreditLimit { get; set; }
    public int CreditDays { get; set; }
    public bool EnableBillWiseSettlement { get; set; }
    public bool EnableCostCentre { get; set; }

    /// <summary>
    /// Starts true, so a new ledger is active unless set otherwise.
    /// </summary>
    public bool IsActive { get; set; } = true;
    public string? Remarks { get; set; }

    /// <summary>
    /// When the ledger was last sent to Tally as a master; null until its first export.
    /// </summary>
    public DateTime? TallyLastExportedOn { get; set; }

    /// <summary>
    /// Optional one-to-one link; AccLedgerAddl points back here through its AccLedgerId.
    /// </summary>
    public AccLedgerAddl? AdditionalInfo { get; set; }
    public ICollection<AccLedgerBank> Banks { get; set; } = new List<AccLedgerBank>();
    public ICollection<AccVoucherDetail> VoucherDetails { get; set; } = new List<AccVoucherDetail>();
}
