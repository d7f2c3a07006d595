namespace IxneRex.Core.DTOs.Payroll;

/// <summary>
/// Id, code and name of a payroll master, for pick lists.
/// </summary>
public class PayLookupDto
{
    public long Id { get; set; }
    public string Code { get; set; } = "";
    public string Name { get; set; } = "";
}
