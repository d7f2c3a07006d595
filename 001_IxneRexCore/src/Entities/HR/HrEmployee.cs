using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums;

namespace IxneRex.Core.Entities.HR;

/// <summary>
/// Employee of a branch, linked to a department and designation and optionally to a login user;
/// payroll setups and payroll lines point here.
/// </summary>
public class HrEmployee : MasterEntity
{
    public long HrEmployeeId { get; set; }
    public long BranchId { get; set; }

    public string EmployeeCode { get; set; } = string.Empty;
    public string FullName { get; set; } = string.Empty;
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    public Gender Gender { get; set; }
    public DateTime? DateOfBirth { get; set; }
    public DateTime? DateOfJoining { get; set; }
    public string? FatherName { get; set; }

    public string? MobileNo { get; set; }
    public string? Email { get; set; }
    public string? Address { get; set; }
    public string? City { get; set; }
    public string? State { get; set; }

    public string? PanNo { get; set; }
    public string? AadharNo { get; set; }
    public string? BloodGroup { get; set; }

    public string? BankAccountNo { get; set; }
    public string? BankName { get; set; }
    public string? IfscCode { get; set; }

    public long? DepartmentId { get; set; }
    public HrDepartment? Department { get; set; }

    public long? DesignationId { get; set; }
    public HrDesignation? Designation { get; set; }

    public long? UserId { get; set; }
    public AdmUser? User { get; set; }

    /// <summary>
    /// Off keeps the employee on the books but out of payroll runs.
    /// </summary>
    public bool IsPayrollActive { get; set; } = true;
    public string? Remarks { get; set; }
}
