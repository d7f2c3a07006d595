/*
 * Clearance handled by OurAgency (zero, the default) or by the Importer.
 */
namespace IxneRex.Core.Enums.Logistics
{
    public enum ClearanceResponsibility
    {
        OurAgency = 0,

        Importer = 1
    }
}
