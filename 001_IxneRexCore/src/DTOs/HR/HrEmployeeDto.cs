/*
 * Collects an employee's personal, contact, identity and bank details with optional department and
 * designation links. One shape serves both a list row and the save form.
 */
using IxneRex.Core.Enums;

namespace IxneRex.Core.DTOs.HR;

/// <summary>
/// Employee row for lists and for the save form; department and designation names are for display
/// only.
/// </summary>
public class HrEmployeeDto
{
    public long Id { get; set; }
    public string? Code { get; set; }
    /// <summary>
    /// FullName defaults to empty, never null; FirstName and LastName are separate optional fields,
    /// and nothing here builds one from the others.
    /// </summary>
    public string FullName { get; set; } = string.Empty;
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    /// <summary>
    /// Gender is not nullable, so an unset value is the enum's zero member.
    /// </summary>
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
    /// <summary>
    /// Both links are nullable, so an employee may sit outside any department or designation.
    /// </summary>
    public long? DepartmentId { get; set; }
    public string? DepartmentName { get; set; }
    public long? DesignationId { get; set; }
    public string? DesignationName { get; set; }
    /// <summary>
    /// Both flags start true, so a new employee is active and on payroll unless the form clears
    /// them.
    /// </summary>
    public bool IsPayrollActive { get; set; } = true;
    public bool IsActive { get; set; } = true;
    public string? Remarks { get; set; }
}
