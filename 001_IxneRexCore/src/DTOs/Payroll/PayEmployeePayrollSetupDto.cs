/*
 * Carries an employee's payroll setup in two shapes: a flat read model with the employee and
 * salary structure names already filled in, and an editable entry model that refers to the
 * employee by ID and holds its own salary component lines. The read model keeps the status as
 * text, while the entry model uses the PayEmployeePayrollStatus enum, so any mapping between the
 * two has to convert one into the other.
 */
using IxneRex.Core.Enums.Payroll;
using System;
using System.Collections.Generic;

namespace IxneRex.Core.DTOs.Payroll;

public class PayEmployeePayrollSetupDto
{
    public long           Id                { get; set; }
    public string         EmployeeCode      { get; set; } = "";
    public string         EmployeeName      { get; set; } = "";
    public long?          SalaryStructureId { get; set; }
    public string?        SalaryStructureName { get; set; }
    public decimal        GrossSalary       { get; set; }
    public DateTime       EffectiveFrom     { get; set; }
    /// <summary>
    /// Nullable, unlike EffectiveFrom, so a setup can be held with no end date.
    /// </summary>
    public DateTime?      EffectiveTo       { get; set; }
    public string         PayrollStatus     { get; set; } = "Active";
    public bool           IsActive          { get; set; }
}

public class PayEmployeePayrollSetupEntryDto
{
    public long                                      Id                { get; set; }
    public long                                      EmployeeId        { get; set; }
    public long?                                     SalaryStructureId { get; set; }
    public decimal                                   GrossSalary       { get; set; }
    /// <summary>
    /// DateTime.Today is read each time an instance is created, so a new entry starts at midnight
    /// of the current local date.
    /// </summary>
    public DateTime                                  EffectiveFrom     { get; set; } = DateTime.Today;
    public DateTime?                                 EffectiveTo       { get; set; }
    public PayEmployeePayrollStatus              PayrollStatus     { get; set; } = PayEmployeePayrollStatus.Active;
    public string?                                   Remarks           { get; set; }
    /// <summary>
    /// Starts as an empty list, not null, so detail lines can be added at once.
    /// </summary>
    public List<PayEmployeePayrollSetupDetailEntryDto> Details         { get; set; } = new();
}

public class PayEmployeePayrollSetupDetailEntryDto
{
    public long                   Id               { get; set; }
    public long                   SalaryComponentId { get; set; }
    /// <summary>
    /// Defaults to Fixed. Value and PercentageOf are both plain decimals, and nothing here links
    /// either one to the chosen calculation type.
    /// </summary>
    public PayComponentCalculationType CalculationType { get; set; } = PayComponentCalculationType.Fixed;
    public decimal                Value             { get; set; }
    public decimal                PercentageOf      { get; set; }
    public int                    LineNo            { get; set; }
}
