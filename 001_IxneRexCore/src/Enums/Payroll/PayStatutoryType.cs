/*
 * Statutory kinds. None is zero and the default, followed by five statutory types.
 */
namespace IxneRex.Core.Enums.Payroll
{
    public enum PayStatutoryType
    {
        None = 0,
        PF = 1,
        ESI = 2,
        ProfessionalTax = 3,
        TDS = 4,
        IncomeTax = 5
    }
}
