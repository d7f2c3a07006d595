/*
 * Holds a branch's code, name, address, contact details and GSTIN. It is tied to its company
 * through CompanyId and the Company navigation.
 */
using System.ComponentModel.DataAnnotations;
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Administration;

/// <summary>
/// A branch of a company; users log in against a branch and most data is kept per branch.
/// </summary>
public class AdmBranch : MasterEntity
{
    /// <summary>
    /// By convention EF Core would look for Id or AdmBranchId, so [Key] is needed to make BranchId
    /// the primary key.
    /// </summary>
    [Key]
    public long BranchId { get; set; }
    public long CompanyId { get; set; }
    public AdmCompany Company { get; set; } = null!;

    /// <summary>
    /// Every text field except Remarks defaults to an empty string, so an unset value reads as ""
    /// and not as null.
    /// </summary>
    public string BranchCode { get; set; } = string.Empty;
    public string BranchName { get; set; } = string.Empty;
    public string Address1 { get; set; } = string.Empty;
    public string Address2 { get; set; } = string.Empty;
    public string City { get; set; } = string.Empty;
    public string State { get; set; } = string.Empty;
    public string Country { get; set; } = string.Empty;
    public string PinCode { get; set; } = string.Empty;
    public string PhoneNo { get; set; } = string.Empty;
    public string MobileNo { get; set; } = string.Empty;
    public string EmailId { get; set; } = string.Empty;
    public string GSTIN { get; set; } = string.Empty;
    public string? Remarks { get; set; }
}
