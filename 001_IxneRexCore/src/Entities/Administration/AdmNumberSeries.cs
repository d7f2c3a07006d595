using System.ComponentModel.DataAnnotations;
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Administration;

/// <summary>
/// Document numbering for one transaction of a module in a branch: prefix, zero-padded number,
/// suffix. CurrentNo is the last number issued.
/// </summary>
public class AdmNumberSeries : MasterEntity
{
    [Key]
    public long NumberSeriesId { get; set; }
    public long BranchId { get; set; }
    public string ModuleCode { get; set; } = string.Empty;
    public string TransactionCode { get; set; } = string.Empty;
    public string TransactionName { get; set; } = string.Empty;
    public string Prefix { get; set; } = string.Empty;
    public string Suffix { get; set; } = string.Empty;
    public int StartingNo { get; set; }
    public int CurrentNo { get; set; }
    public int NoOfDigits { get; set; }
    public string ResetType { get; set; } = string.Empty;
    public bool IsManual { get; set; }
}
