using System.ComponentModel.DataAnnotations;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums;

namespace IxneRex.Core.Entities.Administration;

/// <summary>
/// A company; branches and financial years belong to it, and its currency symbol is shown on
/// amounts.
/// </summary>
public class AdmCompany : MasterEntity
{
    [Key]
    public long CompanyId { get; set; }
    public string CompanyCode { get; set; } = string.Empty;
    public string CompanyName { get; set; } = string.Empty;
    public string? State { get; set; }
    public BusinessType BusinessType { get; set; }

    [MaxLength(3)]
    public string CurrencyCode { get; set; } = string.Empty;
    [MaxLength(8)]
    public string CurrencySymbol { get; set; } = string.Empty;

    public bool IsDemo { get; set; }
}
